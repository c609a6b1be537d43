/*
 * Runs a phone-number login. A worker task first obtains a session and an image captcha. The phone
 * number and image code then request an SMS code, and the SMS code is exchanged for a token. The
 * token fetches a user reply, which is handed to the login proxy. Every network call runs on a
 * task, reports failures through ShowMessage and updates controls through Refresh. CheckRequest
 * runs before each request because it copies the text boxes into the fields those tasks read.
 */
using CalabashTools.Login;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using File = System.IO.File;

namespace DanmuPro
{
    /// <summary>
    /// 登录窗口
    /// </summary>
    public partial class LoginNewWindow : Window
    {
        /// <summary>
        /// Taken from the service singleton in Init and shared by every request.
        /// </summary>
        private BelraNo.LoginService loginNewService;
        private List<BelraNo.Country> countries;
        /// <summary>
        /// Starts as the first country in the list and then follows the combo box. Its Code
        /// prefixes the phone number sent to the server.
        /// </summary>
        private BelraNo.Country selectedCountry;
        /// <summary>
        /// Each captcha fetch sets this on a worker thread, and the SMS-code request sends it. A
        /// new captcha therefore also replaces the session.
        /// </summary>
        private string currentSession;
        private string phoneNumber;
        private string imageCode;
        private string messageCode;

        //是否同意服务协议
        private bool isAgree = false;

        /// <summary>
        /// Starts at midnight today, so the first click passes the three-second throttle in
        /// GetMessageCode.
        /// </summary>
        private DateTime sendTime = DateTime.Today;//点击发送验证码的时间

        private readonly LoginProxy loginProxy;

        /// <summary>
        /// 新的登录窗口
        /// </summary>
        /// <param name="loginProxy"></param>
        public LoginNewWindow(LoginProxy loginProxy)
        {
            InitializeComponent();
            this.loginProxy = loginProxy;
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            loginNewService = BelraNo.LoginService.Instance();
            countries = loginNewService.Countries;
            selectedCountry = countries.FirstOrDefault();
            CountryComboBox.ItemsSource = countries;
            // Setting SelectedItem can raise CountryComboBox_SelectionChanged, which also fills
            // CountryTextBlock.
            CountryComboBox.SelectedItem = selectedCountry;
            AgreeImage.Tag = 0;

            TryRequestSession();
        }

        private void TryRequestSession()
        {
            Task.Run(() =>
            {
                try
                {
                    //请求session
                    string sessionResult = loginNewService.RequestSession();

                    // The service returns text instead of throwing. An empty reply means no
                    // answer. Text containing StatusCode or Exception is shown as an error instead
                    // of being parsed.
                    if (string.IsNullOrEmpty(sessionResult))
                    {
                        ShowMessage("图形验证码获取失败，请检查网络连接！");
                        return;
                    }
                    else if (sessionResult.Contains("StatusCode") || sessionResult.Contains("Exception"))
                    {
                        ShowMessage("图形验证码获取失败！" + sessionResult + " 请检查网络，例如关闭加速器、代理等。");
                        return;
                    }

                    JObject json = JObject.Parse(sessionResult);
                    currentSession = json["session"].Value<string>();

                    //请求图形验证码
                    object result = loginNewService.RequestImageCode(currentSession);
                    // A result that is not a Stream leaves the previous image in place and shows
                    // no message.
                    if (result is Stream)
                    {
                        // The image is built inside Refresh because CodeImage belongs to the UI
                        // thread.
                        this.Refresh(() =>
                        {
                            ImageSourceConverter converter = new ImageSourceConverter();
                            CodeImage.Source = (ImageSource)converter.ConvertFrom(result);
                        });
                    }
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// 图形验证码点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CodeImage_Click(object sender, MouseButtonEventArgs e)
        {
            // Clicking the image fetches a new session as well as a new picture.
            TryRequestSession();
        }

        /// <summary>
        /// 获取短信验证码按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GetMessageCode_Click(object sender, MouseButtonEventArgs e)
        {
            if (!CheckRequest())
            {
                return;
            }
            DateTime now = DateTime.Now;
            // Clicks within three seconds of the last accepted one are dropped. After a send at
            // 10:00:00, a click at 10:00:02 is ignored and one at 10:00:04 goes through. The time
            // is recorded before the request, so failed sends also start the wait.
            if ((now - sendTime).TotalSeconds < 3)
            {
                return;
            }
            sendTime = now;
            Task.Run(() =>
            {
                try
                {
                    // The number is sent as the country code, a space, then the digits, for
                    // example "+86 " followed by eleven digits.
                    string countryCode = selectedCountry.Code;
                    //请求短信验证码
                    string result = loginNewService.RequestMessageCode(currentSession, countryCode + " " + phoneNumber, imageCode);
                    if (string.IsNullOrEmpty(result))
                    {
                        ShowMessage("请检查网络连接！");
                        return;
                    }
                    else if (result.Contains("StatusCode"))
                    {
                        ShowMessage("请检查网络连接！" + result);
                        return;
                    }
                    else if (result.Contains("Exception"))
                    {
                        ShowMessage(result);
                        return;
                    }
                    JObject json = JObject.Parse(result);

                    // On rejection the server's msg is shown and a new captcha and session are
                    // fetched for the retry.
                    if (!json["success"].Value<bool>())
                    {
                        string msg = json["msg"].Value<string>();
                        ShowMessage(msg);
                        //刷新图形验证码
                        TryRequestSession();
                    }
                    else
                    {
                        // The countdown starts only after a successful send.
                        ChangeMessageCodeTipState();
                    }
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// 修改获取短信验证码的文字状态:60秒后才可重发
        /// </summary>
        private void ChangeMessageCodeTipState()
        {
            this.Refresh(() =>
            {
                // A disabled element gets no mouse input, so the SMS-code link cannot be clicked
                // during the countdown.
                MessageCodeTipTextBlock.IsEnabled = false;
            });
            Task.Run(() =>
            {
                int seconds = 60;
                while (seconds > 0)
                {
                    // Decrementing before building the text makes the label read 59 down to 1, one
                    // second apart. At 0 it shows the original caption again.
                    seconds--;
                    string content = seconds == 0 ? "获取短信验证码" : string.Format("{0}秒后重新获取", seconds);
                    this.Refresh(() =>
                    {
                        MessageCodeTipTextBlock.Text = content;
                        if (seconds == 0)
                        {
                            MessageCodeTipTextBlock.IsEnabled = true;
                        }
                    });
                    Thread.Sleep(1000);
                }
            });
        }

        /// <summary>
        /// 登陆按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginButton_Click(object sender, RoutedEventArgs e)
        {
            // Login needs every check: phone number, image code, SMS code and agreement.
            if (!CheckRequest(true, true))
            {
                return;
            }
            Task.Run(() =>
            {
                try
                {
                    string countryCode = selectedCountry.Code;
                    //通过手机验证码获取token
                    string tokenResult = loginNewService.RequestToken(countryCode + " " + phoneNumber, messageCode);
                    if (string.IsNullOrEmpty(tokenResult))
                    {
                        ShowMessage("发生错误请检查网络连接，如需帮助请联系客服。");
                        return;
                    }
                    else if (tokenResult.Contains("Exception"))
                    {
                        ShowMessage("发生错误请检查网络连接，如需帮助请联系客服。");
                        return;
                    }
                    else if (tokenResult.Contains("Error"))
                    {
                        // Strips the "Error" prefix with its full-width colon, so only the
                        // server's text is shown, followed by an exclamation mark.
                        string msg = tokenResult.Replace("Error：", "");
                        ShowMessage(msg + "！");
                        return;
                    }

                    //通过token 获取用户信息
                    string userResult = loginNewService.RequestUser(tokenResult);
                    if (string.IsNullOrEmpty(userResult))
                    {
                        ShowMessage("请求获取用户信息失败！");
                        return;
                    }
                    else if (userResult.Contains("StatusCode"))
                    {
                        ShowMessage("请检查网络连接！" + userResult);
                        return;
                    }
                    else if (userResult.Contains("Exception"))
                    {
                        ShowMessage(userResult);
                        return;
                    }

                    // The token goes to OnLoginSuccess and the window closes only when Login3
                    // returns true for the user reply. A false result shows the same message as a
                    // missing reply.
                    if (loginProxy.Login3(userResult))
                    {
                        //Login Success
                        BelraNo.LoginService.Instance().OnLoginSuccess(tokenResult);
                        // Called from the worker task with null arguments, because the close is
                        // marshalled through Refresh.
                        WindowCloseButton_Click(null, null);
                    }
                    else
                    {
                        ShowMessage("请求获取用户信息失败！");
                    }
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// 登陆、获取短信验证码时检查数据
        /// </summary>
        /// <param name="isCheckMessageCode">是否需要检查短信验证码</param>
        /// <param name="isCheckProtocol">是否需要检查是否同意协议</param>
        /// <returns></returns>
        private bool CheckRequest(bool isCheckMessageCode = false, bool isCheckProtocol = false)
        {
            //检查手机号
            phoneNumber = PhoneTextBox.Text.Replace(" ", "");
            // Spaces are already removed, so a number typed with spaces still validates. The
            // checks stop at the first failure and show its message.
            if (string.IsNullOrWhiteSpace(phoneNumber))
            {
                ShowMessage("手机号不能为空！");
                return false;
            }
            // For +86 the number must be 11 digits: 1, then a digit from 3 to 9, then nine more.
            // For example, 13912345678 passes and 12912345678 fails. Other codes only need 4 to 15
            // characters.
            if (selectedCountry.Code == "+86")
            {
                Regex regex = new Regex(@"^1[3-9][0-9]{9}$");
                if (!regex.IsMatch(phoneNumber))
                {
                    ShowMessage("手机号格式错误！");
                    return false;
                }
            }
            else
            {
                if (phoneNumber.Length < 4 || phoneNumber.Length > 15)
                {
                    ShowMessage("手机号格式错误！");
                    return false;
                }
            }
            //检查图形验证码
            imageCode = ImgCodeTextBox.Text.Trim();
            // The image code is required for both SMS and login requests.
            if (string.IsNullOrWhiteSpace(imageCode))
            {
                ShowMessage("图形验证码不能为空！");
                return false;
            }
            //检查短信验证码
            messageCode = MessageCodeTextBox.Text.Trim();
            // messageCode is always refreshed from its box but is checked only when login asks for
            // it.
            if (isCheckMessageCode)
            {
                if (string.IsNullOrWhiteSpace(messageCode))
                {
                    ShowMessage("短信验证码不能为空！");
                    return false;
                }
            }
            if (isCheckProtocol)
            {
                if (!isAgree)
                {
                    ShowMessage("请先同意服务协议！");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 显示平台返回的中文message
        /// </summary>
        /// <param name="content">需要显示的内容</param>
        private void ShowMessage(string content)
        {
            // Dialogs go through Refresh because most callers are worker tasks.
            this.Refresh(() =>
            {
                BLL.DialogBLL.Tip(content, "提示", false, "", null);
            });
        }

        /// <summary>
        /// 窗口移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ActivateDragMove();
        }

        /// <summary>
        /// KeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            this.ShieldingTab(e);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Goes through Refresh so a worker task can close the window. The arguments are never
            // read, so null is accepted.
            this.Refresh(() =>
            {
                Close();
            });
        }

        /// <summary>
        /// 只允许输入数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhoneTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text containing any non-digit, including a space, is rejected.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// 手机区号选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CountryComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BelraNo.Country selected = CountryComboBox.SelectedItem as BelraNo.Country;
            // A null or non-Country selection is ignored and keeps the previous country.
            if (selected == null)
            {
                return;
            }
            selectedCountry = selected;
            CountryTextBlock.Text = selectedCountry.Code;
        }

        /// <summary>
        /// 同意协议选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Agree_Click(object sender, MouseButtonEventArgs e)
        {
            // Each click flips the flag and swaps the check image. CheckRequest reads the flag
            // before login.
            if (isAgree)
            {
                isAgree = false;
                AgreeImage.Source = new BitmapImage(new Uri("Images/Login/login_agree_no.png", UriKind.Relative));
            }
            else
            {
                isAgree = true;
                AgreeImage.Source = new BitmapImage(new Uri("Images/Login/login_agree_yes.png", UriKind.Relative));
            }
        }

        /// <summary>
        /// 打开协议网址
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Protocol_Click(object sender, MouseButtonEventArgs e)
        {
            // Opens the service agreement page in the default browser.
            CalabashTools.Network.OpenSiteByDefaultBrowser("https://www.streamtool-passport.example/passportprotocol/passportprotocol.html");
        }
    }
}
