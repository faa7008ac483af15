/*
 * Shows a fixed HTML document in a WebView below the page's shared title layout. The constructor
 * sets the title text and margin, builds the title layout, and loads the HTML from a string. It
 * then stacks the title layout above the WebView as the page content. Nothing is bound or fetched
 * from outside.
 */
using FenviVex.Common;
using FenviVex.PageModels.Me;
using Xamarin.Forms;
using FenviVex.Models;

namespace FenviVex.Pages.Me
{
    public class ServerProtectedPage:BaseContentPage
    {
        private WebView showTextLab;
        public WebView ShowTextLab { get { return showTextLab; } set { if (Equals(showTextLab, value)) return; showTextLab = value; OnPropertyChanged(); } }

        public ServerProtectedPage()
        {
            TitleName = "服务保障";
            // Assigned together with TitleName before InitTitleLayout runs; keep both ahead of
            // that call.
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            // Fill-and-expand in both directions lets the WebView take all the space the stack
            // leaves below the title layout; a WebView in a StackLayout may otherwise get no
            // height.
            ShowTextLab = new WebView {
            HorizontalOptions=LayoutOptions.FillAndExpand,
            VerticalOptions=LayoutOptions.FillAndExpand
};
            // The markup is shown exactly as written, with each element styled inline and no base
            // URL, so changing the text means editing this string.
            ShowTextLab.Source = new HtmlWebViewSource
            {
                Html = @"<html>
<head>
</head>
<body>
<h3 align='center'>星悦社区用户服务保障</h3>
<h4 style='font-size:16px'>一、服务保障的制定</h4>
<p style='font-size:14px'>星悦社区尊重并保护用户隐私，以负责的态度对待用户的个人信息、数据资料以及账户安全，并对所提供的服务提供坚实的保障，特此制定用户服务保障。如您对本内容有任何疑问，可向客服进行咨询。</p>
<h4 style='font-size:16px'>二、服务的修改和终止</h4>
<p style='font-size:14px'>星悦社区有权在任何时候，暂时或永久地修改或终止本服务或其中任何一部分，无论是否通知。星悦社区有权基于任何理由，终止用户的帐号、密码或拒绝其使用本服务，或删除、转移用户存储、发布在本服务的内容，星悦社区采取上述行为均不需通知，并且对用户和任何第三人不承担任何责任。用户继续使用星悦社区则视为其同意服务保障条款的修改。</p>
<h4 style='font-size:16px'>三、账户安全</h4>
<p style='font-size:14px'>1、我们将尽最大努力保证您的账户安全，包括：保障账号ID的登陆密码不被窃取、保障资料信息等不被泄露、保障资金账户信息如银行卡信息和资金明细等不被第三方所知悉。为保证您的账户安全及系统安全，我们有权对您的账号ID进行账户锁定或关闭。</p ><p>2、您有义务保证账号ID和密码的安全，对利用该账号ID和密码所进行的一切活动负全部责任，若您的账号ID和密码遭到未授权的使用或发生其他任何安全问题，您可以立即通知我们。</p>
<h4 style='font-size:16px'>四、数据资料安全</h4>
<p style='font-size:14px'>我们将严格保护您的数据资料安全，对您所提供的数据资料采取严密的管理及保护措施。我们将采用相应的安全技术和程序来防止您的数据丢失、被盗用或遭篡改，并且保护您的个人数据不被未经授权者访问、使用或泄漏。</p>
<h4 style='font-size:16px'> 五、服务内容 </h4>
<p style='font-size:14px'> 星悦社区为用户提供包括工具、内容等服务，有权随时审核或删除用户发布 / 传播的涉嫌违法或违反社会主义精神文明，或者被星悦社区认为不妥当的内容（包括但不限于文字、语音、图片、视频、图文等）。</p>
<h4 style='font-size:16px'> 六、用户应遵守以下法律及法规 </h4>
<p style='font-size:14px'> 用户同意遵守中华人民共和国法律法规，尤其是《中华人民共和国保守国家秘密法》、《中华人民共和国计算机信息系统安全保护条例》、《计算机软件保护条例》等有关计算机及互联网的法律法规和实施办法。在任何情况下，如果星悦社区有合理理由认为用户的行为可能违反上述法律、法规，星悦社区可以在任何时候，不经事先通知终止向该用户提供服务。用户应了解国际互联网的无国界性，应特别注意遵守当地所有有关的法律和法规。</p>
</ body >
                     </html>"
            };
            // Zero spacing keeps the WebView directly against the title layout.
            StackLayout stackLayout = new StackLayout
            {
                Spacing = 0
            };
            stackLayout.Children.Add(baseLayout);
            stackLayout.Children.Add(ShowTextLab);
            this.Content = stackLayout;


        }
        
    }
}
