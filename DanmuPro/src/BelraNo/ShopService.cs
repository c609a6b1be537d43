/*
 * Fetches the shop's product catalogue, creates orders and polls their status over a
 * bearer-authenticated HttpClient, turning the JSON replies into ChargeInfo and GoodsDetail
 * objects. The single, lazily created instance gets its token through UpdateToken, which also
 * reloads the catalogue in the background. Every request goes through HttpGetAsync or
 * HttpPostAsync, which retry non-success statuses and return either the body or error text.
 * Callers treat text containing "Exception" or "StatusCode", and any parse error, as failure and
 * return null or 0.
 */
using CalabashIni;
using DanmuPro.Conf;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using IdentityModel.Client;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace DanmuPro.BelraNo
{
    public class ShopService
    {
        /// <summary>
        /// Builds its own HttpClient with a ten-second timeout and no token, so requests made
        /// before UpdateToken carry no Authorization header.
        /// </summary>
        private ShopService()
        {
            client = new System.Net.Http.HttpClient();
            client.Timeout = new TimeSpan(0, 0, 10);
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            ReadChannel();
        }

        public static ShopService Instance()
        {
            if (shopService == null)
                shopService = new ShopService();

            return shopService;
        }

        private HttpClient client;
        /// <summary>
        /// Null until a fetch succeeds. UpdateProduct's background task or the ProductList getter
        /// replaces it wholesale, and a failed fetch sets it back to null.
        /// </summary>
        private List<ChargeInfo> productList;
        private static ShopService shopService;
        /// <summary>
        /// Sent as the channel field of every order.
        /// </summary>
        private string channel = "";

        private void ReadChannel()
        {
            try
            {
                var iniFile = new IniFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "obsplus", "info.ini"));
                channel = iniFile.ReadString("Provider", "obsplus", "", "UTF-8");
            }
            catch (Exception ex)
            {
                channel = "";
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Called from LoginService.OnLoginSuccess. The token is set before the reload so the
        /// product request goes out with it.
        /// </summary>
        public void UpdateToken(string token)
        {
            client.SetBearerToken(token);

            UpdateProduct();
        }

        /// <summary>
        /// Returns immediately, so until the task finishes ProductList may still show the previous
        /// list or start a fetch of its own.
        /// </summary>
        public void UpdateProduct()
        {
            Task.Run(() =>
            {
                productList = RequestProductList();
            });
        }

        /// <summary>
        /// Blocks the caller on a synchronous fetch when nothing is cached, which with retries can
        /// take several seconds. A failed fetch leaves null, so the next read tries again.
        /// </summary>
        public List<ChargeInfo> ProductList
        {
            get
            {
                if (productList == null)
                    productList = RequestProductList();

                return productList;
            }
        }

        /// <summary>
        /// Expects {success, errors, data}, where data is an array of charge groups, each with id,
        /// name, expire and a goods array. A false success flag, a missing or wrongly typed field,
        /// or an unparsable date makes the whole result null and discards items already built.
        /// </summary>
        private List<ChargeInfo> RequestProductList()
        {
            try
            {

                var url = DanmuConfig.BELRANO_SHOP_PRODUCTLIST;
                var result = HttpGetAsync(url);

                if (string.IsNullOrEmpty(result) || result.Contains("Exception") || result.Contains("StatusCode"))
                {
                    return null;
                }

                var json = JObject.Parse(result);
                var success = (bool)json["success"];

                if (!success)
                {
                    var errors = (string)json["errors"];
                    return null;
                }

                var chargeInfoList = new List<ChargeInfo>();
                var data = (JArray)json["data"];

                foreach (var item in data)
                {
                    var id = (string)item["id"];
                    var name = (string)item["name"];
                    // DateTime.Parse uses the current culture, so the expire text must be in a
                    // format that culture accepts.
                    var expire = DateTime.Parse((string)item["expire"]);

                    var goodsList1 = new List<GoodsDetail>();
                    var goods = (JArray)item["goods"];
                    foreach (var g in goods)
                    {
                        var id1 = (string)g["id"];
                        var name1 = (string)g["name"];
                        var description1 = (string)g["description"];
                        var days1 = (int)g["days"];
                        var discountRate1 = (string)g["discountRate"];
                        var perPrice1 = (double)g["perPrice"];
                        var originalPrice1 = (double)g["originalPrice"];
                        // The server's names differ from the model's: discountAmount becomes the
                        // discount price and unitPrice becomes the payable price.
                        var discountPrice1 = (double)g["discountAmount"];
                        var payablePrice1 = (double)g["unitPrice"];
                        var isNew1 = (bool)g["isNew"];
                        var isOnline = (bool)g["isOnline"];

                        var goodsInfo = new GoodsDetail(id1, name1, description1, days1, discountRate1, perPrice1, originalPrice1, discountPrice1, payablePrice1, isNew1, isOnline);
                        goodsList1.Add(goodsInfo);
                    }

                    var charge = new ChargeInfo(id, name, expire, goodsList1);
                    chargeInfoList.Add(charge);
                }

                return chargeInfoList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Orders one goods id with an empty coupon and the channel read at startup. It returns the
        /// order number from data.no, or null on any failure.
        /// </summary>
        public string CreateOrder(string goodsId)
        {
            try
            {
                var param = new Dictionary<string, object>
                {
                    { "goodsId",goodsId},
                    { "couponNo","" },
                    { "channel",channel }
                };
                var paramJson = JsonConvert.SerializeObject(param);
                var url = DanmuConfig.BELRANO_SHOP_CREATEORDER;
                var result = HttpPostAsync(url, paramJson);

                if (string.IsNullOrEmpty(result) || result.Contains("Exception") || result.Contains("StatusCode"))
                {
                    return null;
                }

                var json = JObject.Parse(result);
                var success = (bool)json["success"];

                if (!success)
                {
                    var errors = (string)json["errors"];
                    return null;
                }

                var data = json["data"];
                var id = (string)data["id"];
                var no = (string)data["no"];
                var name = (string)data["name"];
                var totalAmount = (string)data["totalAmount"];
                var createTime = (string)data["createTime"];

                return no;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Queries by order_no and returns the integer status from data. Every failure path returns
        /// 0, so a real status of 0 looks the same as an error.
        /// </summary>
        public int RequestOrderStatus(string orderId)
        {
            try
            {
                var url = DanmuConfig.BELRANO_SHOP_ORDERSTATUS + "?order_no=" + orderId;
                var result = HttpGetAsync(url);

                if (string.IsNullOrEmpty(result) || result.Contains("Exception") || result.Contains("StatusCode"))
                {
                    return 0;
                }

                var json = JObject.Parse(result);
                var success = (bool)json["success"];

                if (!success)
                {
                    var errors = (string)json["errors"];
                    return 0;
                }

                var data = json["data"];
                var no = (string)data["no"];
                var userId = (string)data["userId"];
                var status = (int)data["status"];

                return status;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Fetches an absolute URL and returns the body text, or null when HttpGetAsync reports an
        /// error. A body that itself contains "Exception" or "StatusCode" is also treated as an
        /// error.
        /// </summary>
        public string RequestQRCode(string url)
        {
            var result = HttpGetAsync(url);

            if (string.IsNullOrEmpty(result) || result.Contains("Exception") || result.Contains("StatusCode"))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Blocks on each request despite its name. A non-success status is retried up to three
        /// times with a two-second wait after each, so three failures sleep six seconds and return
        /// "StatusCode：" plus the last status. An exception such as a timeout stops at once and
        /// returns "Exception: " plus its message.
        /// </summary>
        private string HttpGetAsync(string url)
        {
            try
            {
                var str = "";
                for (int i = 0; i < 3; i++)
                {
                    var responseMessage = client.GetAsync(url).Result;

                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var result = responseMessage.Content.ReadAsStringAsync().Result;
                        return result;
                    }
                    else
                    {
                        str = string.Format("StatusCode：{0}", responseMessage.StatusCode);

                        Thread.Sleep(2000);
                    }
                }
                return str;
            }
            catch (Exception ex)
            {
                return "Exception: " + ex.Message;
            }
        }

        private string HttpPostAsync(string url, string paramJson)
        {
            try
            {
                var str = "";
                for (int i = 0; i < 3; i++)
                {
                    // A new content object is built for each attempt, so no request sends content
                    // that was already used.
                    var content = new StringContent(paramJson, Encoding.UTF8, "application/json");
                    var responseMessage = client.PostAsync(url, content).Result;

                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var result = responseMessage.Content.ReadAsStringAsync().Result;
                        return result;
                    }
                    else
                    {
                        str = string.Format("StatusCode：{0}", responseMessage.StatusCode);

                        Thread.Sleep(2000);
                    }
                }

                return str;
            }
            catch (Exception ex)
            {
                return "Exception: " + ex.Message;
            }
        }
    }

    /// <summary>
    /// A product group with an expiry date and the goods sold in it, built from one item of the
    /// product list.
    /// </summary>
    public class ChargeInfo
    {
        public ChargeInfo(string id, string name, DateTime expireDate, List<GoodsDetail> goodsList)
        {
            Id = id;
            Name = name;
            ExpireDate = expireDate;
            GoodsList = goodsList;
        }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public DateTime ExpireDate { get; private set; }

        public List<GoodsDetail> GoodsList { get; private set; }
    }

    public class GoodsDetail
    {
        /// <summary>
        /// Prices are kept as text with two decimals and the current culture's separators; for
        /// example, 1234.5 becomes "1,234.50" under an English culture.
        /// </summary>
        public GoodsDetail(string id, string name, string description, int days, string discountRate, double perPrice, double originalPrice, double discountPrice, double payablePrice, bool isNew, bool isOnline)
        {
            Id = id;
            Name = name;
            Description = description;
            Days = days;
            Duration = GetDuration(days);
            DiscountRate = discountRate;
            PerPrice = string.Format("{0:N2}", perPrice);
            OriginalPrice = string.Format("{0:N2}", originalPrice);
            DiscountPrice = string.Format("{0:N2}", discountPrice);
            PayablePrice = string.Format("{0:N2}", payablePrice);
            IsNew = isNew;
            IsOnline = isOnline;
        }

        /// <summary>
        /// Turns a day count into a Chinese label using integer division: 7 gives "7天", 45 gives
        /// "1个月", 90 gives "3个月", 400 gives "1年" and 730 gives "2年". Zero and negative counts fall
        /// into the first branch.
        /// </summary>
        private string GetDuration(int days)
        {
            if (days < 30)
                return string.Format("{0}天", days);
            else if (days < 365)
            {
                int month = days / 30;
                return string.Format("{0}个月", month);
            }
            else
            {
                int year = days / 365;
                return string.Format("{0}年", year);
            }
        }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// The raw day count, kept alongside the rounded Duration label.
        /// </summary>
        public int Days { get; private set; }

        public string Duration { get; private set; }

        public string DiscountRate { get; private set; }

        public string PerPrice { get; private set; }

        public string OriginalPrice { get; private set; }

        public string DiscountPrice { get; private set; }

        public string PayablePrice { get; private set; }

        public bool IsNew { get; private set; }

        public bool IsOnline { get; private set; }
    }
}
