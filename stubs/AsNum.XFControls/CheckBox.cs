// Stand-in for AsNum.XFControls (not served by any registry): written from the app's calls. An image check box: a tap flips Checked and runs CheckChangedCmd.
using System.Windows.Input;
using Xamarin.Forms;

namespace AsNum.XFControls
{
    public class CheckBox : View
    {
        public static readonly BindableProperty CheckedProperty =
            BindableProperty.Create(nameof(Checked), typeof(bool), typeof(CheckBox), false, BindingMode.TwoWay);

        public static readonly BindableProperty CheckChangedCmdProperty =
            BindableProperty.Create(nameof(CheckChangedCmd), typeof(ICommand), typeof(CheckBox));

        public static readonly BindableProperty OnImgProperty =
            BindableProperty.Create(nameof(OnImg), typeof(ImageSource), typeof(CheckBox));

        public static readonly BindableProperty OffImgProperty =
            BindableProperty.Create(nameof(OffImg), typeof(ImageSource), typeof(CheckBox));

        public CheckBox()
        {
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Toggle) });
        }

        public bool Checked
        {
            get => (bool)GetValue(CheckedProperty);
            set => SetValue(CheckedProperty, value);
        }

        /// <summary>Run with the new Checked value after a tap (not when Checked is set from code or a binding).</summary>
        public ICommand CheckChangedCmd
        {
            get => (ICommand)GetValue(CheckChangedCmdProperty);
            set => SetValue(CheckChangedCmdProperty, value);
        }

        public ImageSource OnImg
        {
            get => (ImageSource)GetValue(OnImgProperty);
            set => SetValue(OnImgProperty, value);
        }

        public ImageSource OffImg
        {
            get => (ImageSource)GetValue(OffImgProperty);
            set => SetValue(OffImgProperty, value);
        }

        /// <summary>What a tap does.</summary>
        public void Toggle()
        {
            if (!IsEnabled)
                return;
            Checked = !Checked;
            var command = CheckChangedCmd;
            if (command != null && command.CanExecute(Checked))
                command.Execute(Checked);
        }
    }
}
