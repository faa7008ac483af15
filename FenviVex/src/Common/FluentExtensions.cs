using System;
using Xamarin.Forms;

namespace FenviVex.Common
{
    /// <summary>
    /// 链式写法的扩展方法: each one does its work on the object and returns the same object, so
    /// controls can be configured inside initializers and collection initializers.
    /// </summary>
    public static class FluentExtensions
    {
        /// <summary>
        /// Runs the action on the object and returns it.
        /// </summary>
        public static T Apply<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }

        /// <summary>
        /// Runs the action on the object and returns it.
        /// </summary>
        public static T Set<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }

        /// <summary>
        /// Calls an attached-property setter such as Grid.SetColumn on the object and returns it.
        /// </summary>
        public static T Set<T>(this T obj, Action<BindableObject, int> setter, int value) where T : BindableObject
        {
            setter(obj, value);
            return obj;
        }

        /// <summary>
        /// 委托编号/钥匙编号: only English letters or digits (same rule as UIFactory.IsMatchPassword).
        /// </summary>
        public static bool IsMatchPassword(this string s)
        {
            return UIFactory.IsMatchPassword(s);
        }

        /// <summary>
        /// Xamarin.Forms' SetBinding(property, path) that returns the object instead of void.
        /// </summary>
        public static T SetBinding<T>(this T obj, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, string stringFormat = null) where T : BindableObject
        {
            BindableObjectExtensions.SetBinding(obj, targetProperty, path, mode, converter, stringFormat);
            return obj;
        }

        /// <summary>
        /// Adds a TapGestureRecognizer whose Tapped event runs the handler.
        /// </summary>
        public static T SetGesture_Tapped<T>(this T view, EventHandler handler) where T : View
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += handler;
            view.GestureRecognizers.Add(tap);
            return view;
        }

        /// <summary>
        /// Adds the gesture recognizer to the view.
        /// </summary>
        public static T AddGesture<T>(this T view, IGestureRecognizer gesture) where T : View
        {
            view.GestureRecognizers.Add(gesture);
            return view;
        }

        /// <summary>
        /// Subscribes the handler to Focused.
        /// </summary>
        public static T OnFocused<T>(this T element, EventHandler<FocusEventArgs> handler) where T : VisualElement
        {
            element.Focused += handler;
            return element;
        }

        /// <summary>
        /// Subscribes the handler to Unfocused.
        /// </summary>
        public static T OnUnfocused<T>(this T element, EventHandler<FocusEventArgs> handler) where T : VisualElement
        {
            element.Unfocused += handler;
            return element;
        }

        /// <summary>
        /// Subscribes the handler to TextChanged.
        /// </summary>
        public static T OnTextChanged<T>(this T entry, EventHandler<TextChangedEventArgs> handler) where T : InputView
        {
            entry.TextChanged += handler;
            return entry;
        }
    }
}
