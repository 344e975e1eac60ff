// Stands in for the game's server: a small HTTP server on 127.0.0.1 that answers the app info file, the
// server time, coupon check/save and save/load of a player's data exactly as the game's client code reads
// them (JSON through DDMiniJSON, AES through DDAES256Cipher, result codes as ServerCodeTypes).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer {
    public static class Server {
        private const string AesKey = DDGameManager.AesKey;
        private const string CouponAesKey = "YOUR_COUPON_AES_KEY";

        private const int Success = (int)ServerCodeTypes.SUCESS;
        private const int AccountEmpty = (int)ServerCodeTypes.ACCOUNT_EMPTY;
        private const int AccountNotExist = (int)ServerCodeTypes.ACCOUNT_NOTEXIST;
        private const int ErrorDataEmpty = (int)ServerCodeTypes.ERROR_DATA_EMPTY;
        private const int ErrorMainLoad = (int)ServerCodeTypes.ERROR_MAIN_LOAD;
        private const int ErrorMainSave = (int)ServerCodeTypes.ERROR_MAIN_SAVE;
        private const int ErrorCouponEmpty = (int)ServerCodeTypes.ERROR_COUPON_EMPTY;
        private const int ErrorCouponLoad = (int)ServerCodeTypes.ERROR_COUPON_LOAD;
        private const int ErrorCouponUsed = (int)ServerCodeTypes.ERROR_COUPON_USED;
        private const int ErrorCouponExpire = (int)ServerCodeTypes.ERROR_COUPON_EXPIRE;
        private const int ErrorCouponNotExist = (int)ServerCodeTypes.ERROR_COUPON_NOTEXIST;

        private static readonly object s_lock = new object();
        private static HttpListener s_listener;
        private static Thread s_thread;
        private static Hashtable s_settings;
        private static string s_dataPath;
        private static Hashtable s_accounts;     // user_account -> saved data text
        private static Hashtable s_usedCoupons;  // coupon code -> user_account that used it

        /// <summary>
        /// Starts serving on 127.0.0.1 (port 0 = a free port) and returns the base URL. The data file
        /// (accounts and used coupons) is read now and rewritten on every change; null keeps it in memory.
        /// </summary>
        public static string Start(int port, string settingsPath, string dataPath) {
            Stop();
            lock (s_lock) {
                s_settings = (Hashtable)DDMiniJSON.JsonDecode(File.ReadAllText(settingsPath));
                s_dataPath = dataPath;
                LoadData();

                int usedPort = port != 0 ? port : FreePort();
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + usedPort + "/");
                listener.Start();
                s_listener = listener;
                s_thread = new Thread(() => Serve(listener)) { IsBackground = true, Name = "GameServer" };
                s_thread.Start();
                return "http://127.0.0.1:" + usedPort;
            }
        }

        public static void Stop() {
            HttpListener listener;
            Thread thread;
            lock (s_lock) {
                listener = s_listener;
                thread = s_thread;
                s_listener = null;
                s_thread = null;
            }
            if (listener != null) {
                listener.Close();
                thread.Join(2000);
            }
        }

        private static int FreePort() {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // ===============================================
        // Requests
        // ===============================================
        private static void Serve(HttpListener listener) {
            while (true) {
                HttpListenerContext context;
                try {
                    context = listener.GetContext();
                } catch (Exception) {
                    return;  // closed by Stop
                }

                try {
                    Handle(context);
                } catch (ObjectDisposedException) {
                    // The listener had already answered by itself (e.g. 411 for a POST without a length).
                } catch (Exception e) {
                    Console.Error.WriteLine("GameServer: " + e.Message);
                    try {
                        context.Response.StatusCode = 500;
                        context.Response.Close();
                    } catch (Exception) {
                    }
                }
            }
        }

        private static void Handle(HttpListenerContext context) {
            HttpListenerRequest request = context.Request;
            string route = request.HttpMethod + " " + request.Url.AbsolutePath;
            string answer = null;
            string contentType = "text/plain";

            lock (s_lock) {
                switch (route) {
                    case "GET /app_info.json":
                        answer = AppInfo();
                        contentType = "application/json";
                        break;
                    case "GET /server_time":
                        Hashtable time = Result(Success);
                        time["now_date"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                        answer = Encrypt(time, AesKey);
                        break;
                    case "POST /coupon_check":
                        answer = Encrypt(Coupon(Decrypt(ReadParam(request), CouponAesKey), false), CouponAesKey);
                        break;
                    case "POST /coupon_save":
                        answer = Encrypt(Coupon(Decrypt(ReadParam(request), CouponAesKey), true), CouponAesKey);
                        break;
                    case "POST /save":
                        answer = Encrypt(SaveAccount(Decrypt(ReadParam(request), AesKey)), AesKey);
                        break;
                    case "POST /load":
                        answer = Encrypt(LoadAccount(Decrypt(ReadParam(request), AesKey)), AesKey);
                        break;
                }
            }

            context.Response.StatusCode = answer != null ? 200 : 404;
            context.Response.ContentType = contentType + "; charset=utf-8";
            byte[] body = Encoding.UTF8.GetBytes(answer ?? "Not found");
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        // The form field "param" of a url-encoded POST body, or null.
        private static string ReadParam(HttpListenerRequest request) {
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) {
                body = reader.ReadToEnd();
            }
            foreach (string pair in body.Split('&')) {
                int equals = pair.IndexOf('=');
                if (equals > 0 && pair.Substring(0, equals) == "param") {
                    // Base64 has no spaces: a '+' sent unescaped was decoded to one.
                    return WebUtility.UrlDecode(pair.Substring(equals + 1)).Replace(' ', '+');
                }
            }
            return null;
        }

        private static Hashtable Decrypt(string param, string key) {
            try {
                return DDMiniJSON.JsonDecode(DDAES256Cipher.AES_decrypt(param, key)) as Hashtable;
            } catch (Exception) {
                return null;
            }
        }

        private static string Encrypt(Hashtable answer, string key) {
            return DDAES256Cipher.AES_encrypt(DDMiniJSON.JsonEncode(answer), key);
        }

        private static Hashtable Result(int code) {
            Hashtable result = new Hashtable();
            result["result_code"] = code;
            return result;
        }

        // ===============================================
        // Answers
        // ===============================================
        private static string AppInfo() {
            Hashtable info = new Hashtable();
            foreach (string flag in new[] { "EventCouponRegistered", "DoNotUseUnityAds", "DoNotUseAdmob" }) {
                info[flag] = Text(s_settings[flag]) == "Y" ? "Y" : "N";
            }
            info["min_execute_version"] = Text(s_settings["min_execute_version"]);
            return DDMiniJSON.JsonEncode(info);
        }

        // Check answers the reward; save records the use. Codes are compared exactly (the client upper-cases).
        private static Hashtable Coupon(Hashtable request, bool save) {
            if (request == null) {
                return Result(ErrorCouponLoad);
            }
            string code = Text(request["coupon_num"]).Trim();
            if (code.Length == 0) {
                return Result(ErrorCouponEmpty);
            }

            Hashtable coupon = null;
            ArrayList coupons = s_settings["coupons"] as ArrayList ?? new ArrayList();
            foreach (object entry in coupons) {
                if (entry is Hashtable each && Text(each["code"]) == code) {
                    coupon = each;
                }
            }
            if (coupon == null) {
                return Result(ErrorCouponNotExist);
            }
            if (s_usedCoupons.ContainsKey(code)) {
                return Result(ErrorCouponUsed);
            }
            string expiry = Text(coupon["expiry"]);
            if (expiry.Length > 0 && DateTime.Now.Date > DateTime.ParseExact(expiry, "yyyy-MM-dd", CultureInfo.InvariantCulture)) {
                return Result(ErrorCouponExpire);
            }

            Hashtable result = Result(Success);
            if (save) {
                s_usedCoupons[code] = Text(request["user_account"]);
                SaveData();
            } else {
                result["reward_type"] = Number(coupon["reward_type"]);
                result["reward_value"] = Number(coupon["reward_value"]);
                result["coupon_pack"] = Number(coupon["pack"]);
            }
            return result;
        }

        private static Hashtable SaveAccount(Hashtable request) {
            if (request == null) {
                return Result(ErrorMainSave);
            }
            string account = Text(request["user_account"]);
            if (account.Length == 0) {
                return Result(AccountEmpty);
            }
            object data = request["data"];
            if (data == null || Text(data).Length == 0) {
                return Result(ErrorDataEmpty);
            }

            s_accounts[account] = data;
            SaveData();
            return Result(Success);
        }

        private static Hashtable LoadAccount(Hashtable request) {
            if (request == null) {
                return Result(ErrorMainLoad);
            }
            string account = Text(request["user_account"]);
            if (account.Length == 0) {
                return Result(AccountEmpty);
            }
            if (s_accounts.ContainsKey(account) == false) {
                return Result(AccountNotExist);
            }

            Hashtable result = Result(Success);
            result["data"] = s_accounts[account];
            return result;
        }

        // ===============================================
        // Data file: {"accounts":{"<user_account>":"<data>"},"used_coupons":{"<code>":"<user_account>"}}
        // ===============================================
        private static void LoadData() {
            s_accounts = new Hashtable();
            s_usedCoupons = new Hashtable();
            if (s_dataPath == null || File.Exists(s_dataPath) == false) {
                return;
            }

            Hashtable root = (Hashtable)DDMiniJSON.JsonDecode(File.ReadAllText(s_dataPath));
            s_accounts = root["accounts"] as Hashtable ?? s_accounts;
            s_usedCoupons = root["used_coupons"] as Hashtable ?? s_usedCoupons;
        }

        private static void SaveData() {
            if (s_dataPath == null) {
                return;
            }
            Hashtable root = new Hashtable();
            root["accounts"] = s_accounts;
            root["used_coupons"] = s_usedCoupons;

            string folder = Path.GetDirectoryName(Path.GetFullPath(s_dataPath));
            Directory.CreateDirectory(folder);
            File.WriteAllText(s_dataPath, DDMiniJSON.JsonEncode(root));
        }

        private static string Text(object value) {
            return value == null ? string.Empty : value.ToString();
        }

        // Settings numbers may be written as JSON numbers (double) or as text.
        private static int Number(object value) {
            return (int)double.Parse(Text(value), NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
