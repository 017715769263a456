// Stand-in for the game's backend endpoints (php_config in game_config.cs), answering the JSON that the client's
// procedures and providers parse: primary and remote config, server state, app version, DBC patch, auth key, guest
// auth, crash report and review screenshot. Facebook, QQ and WeChat sign-in, account binding and store receipt
// validation refuse, as a backend without those services would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Backend
    {
        /// <summary>The app version this backend serves (the client's Application.version); a newer one asks the client to upgrade.</summary>
        public static string AppVersion = "1.0.0";
        /// <summary>Seconds of maintenance left; while above 0, get_server_state says the server is maintaining.</summary>
        public static int MaintainRemainingSecond;
        /// <summary>RSA keys handed out by get_auth_key, by rkey; the private half decrypts the auth data.</summary>
        readonly Dictionary<int, RSA> mKeys = new Dictionary<int, RSA>();
        int mNextRkey = 1;
        byte[] mDbc;

        static string Json(object o) { return JsonConvert.SerializeObject(o); }

        static JObject Param(HttpListenerRequest req, string name)
        {
            string hex = req.QueryString[name];
            return string.IsNullOrEmpty(hex) ? null : JObject.Parse(FromHex(hex));
        }

        /// <summary>The primary config (the client's fixed_cfg.url_get_primary_config): where each channel's remote config is.</summary>
        string primary_config(HttpListenerRequest req, byte[] body)
        {
            string url = mServer.Settings.BackendUrl + "/remote_config.php";
            return Json(new { submit_version = "", remote_config_url = new Dictionary<string, string> { { "us", url }, { "cn", url }, { "default", url } } });
        }

        /// <summary>The remote config: this server's game and chat sockets and backend.</summary>
        string remote_config(HttpListenerRequest req, byte[] body)
        {
            string host = new Uri(mServer.Settings.BackendUrl).Host;
            return Json(new { game_server_ip_or_dns = host, game_server_port = mServer.Settings.GamePort, chat_server_ip_or_dns = host, chat_server_port = mServer.Settings.ChatPort, url_backend = mServer.Settings.BackendUrl });
        }

        string get_server_state(HttpListenerRequest req, byte[] body)
        {
            return Json(new
            {
                error_code = 0,
                is_submit_version = false,
                is_server_maintaining = MaintainRemainingSecond > 0,
                maintain_remaining_second = MaintainRemainingSecond,
                connect_cfg = new { game_server_ip_or_dns = new Uri(mServer.Settings.BackendUrl).Host, game_server_port = mServer.Settings.GamePort },
                developer_team_id = "local",
            });
        }

        string check_app_upgrade(HttpListenerRequest req, byte[] body)
        {
            JObject info = Param(req, "version_info");
            if (info == null) return Json(new { error_code = 3 });   // could_not_read_client_version_info_json
            Version client, server = new Version(AppVersion);
            if (!Version.TryParse((string)info["app_version"], out client)) return Json(new { error_code = 3 });
            // no_upgrade, need_upgrade (older client), wait_server_upgrade (newer client)
            int code = client == server ? 0 : client < server ? 1 : 2;
            return Json(new { error_code = code, url_app_upgrade = code == 1 ? mServer.Settings.BackendUrl : null });
        }

        /// <summary>The DBC patch: the config tables (Resources/Dbc/*.json) one after another, in name order.</summary>
        byte[] Dbc()
        {
            if (mDbc == null)
            {
                MemoryStream ms = new MemoryStream();
                string dir = Path.Combine(Settings.ResourcesPath(), "Dbc");
                if (Directory.Exists(dir))
                    foreach (string f in Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal))
                    {
                        byte[] b = File.ReadAllBytes(f);
                        ms.Write(b, 0, b.Length);
                    }
                mDbc = ms.ToArray();
            }
            return mDbc;
        }

        string check_dbc_update(HttpListenerRequest req, byte[] body)
        {
            JObject info = Param(req, "dbc_patch_info");
            if (info == null) return Json(new { error_code = 2 });   // could_not_read_client_version_info_json
            string hash = World.Md5Bytes(Dbc());
            if ((string)info["dbc_hash"] == hash) return Json(new { error_code = 0 });
            // need_update: the client fetches url_dbc_update under url_backend (the method dbc below)
            return Json(new { error_code = 1, dbc_hash = hash, dbc_bytes = Dbc().LongLength, url_dbc_update = "dbc_patch/dbc" });
        }

        /// <summary>The DBC patch download (url_dbc_update).</summary>
        string dbc(HttpListenerRequest req, byte[] body)
        {
            return Encoding.UTF8.GetString(Dbc());
        }

        string get_auth_key(HttpListenerRequest req, byte[] body)
        {
            RSA rsa = RSA.Create(1024);
            RSAParameters p = rsa.ExportParameters(false);
            int rkey = mNextRkey++;
            mKeys[rkey] = rsa;
            return Json(new { error_code = 0, rkey = rkey, modulus = Convert.ToHexString(p.Modulus), exponent = Convert.ToHexString(p.Exponent) });
        }

        /// <summary>Decrypts a Base64 RSA (PKCS#1 v1.5) field with the key of rkey; null when it does not decrypt.</summary>
        string Decrypt(int rkey, string base64)
        {
            RSA rsa;
            if (string.IsNullOrEmpty(base64) || !mKeys.TryGetValue(rkey, out rsa)) return null;
            try { return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(base64), RSAEncryptionPadding.Pkcs1)); }
            catch (CryptographicException) { return null; }
            catch (FormatException) { return null; }
        }

        /// <summary>Guest (and develop) sign-in: the account's session utc and signature for the game socket's C_AUTH_SESSION.</summary>
        string auth_account(HttpListenerRequest req, byte[] body)
        {
            JObject data = Param(req, "auth_data");
            if (data == null || data["auth_info"] == null) return Json(new { error_code = 1 });   // could_not_read_the_client_json
            string account = Decrypt((int)data["rkey"], (string)data["auth_info"]["account"]);
            if (string.IsNullOrEmpty(account)) return Json(new { error_code = 2 });   // decrypt_failed
            long utc = World.UtcNow();
            string sig = World.Md5(account + "." + World.ZoneId + "." + utc + "." + World.SecretKey);
            World.IssuedSigs[account] = new KeyValuePair<long, string>(utc, sig);
            return Json(new { error_code = 0, account = account, access_token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant(), utc = utc, sig = sig });
        }

        // Sign-in through services this backend does not have: the token cannot be checked.
        string auth_fb(HttpListenerRequest req, byte[] body) { return Json(new { error_code = 4 }); }   // need_auth_again
        string auth_qq(HttpListenerRequest req, byte[] body) { return Json(new { error_code = 5 }); }   // check_qq_login_curl_exec_error
        string auth_wx(HttpListenerRequest req, byte[] body) { return Json(new { error_code = 6 }); }   // wx_access_token_curl_exec_error

        // Binding keeps no account store here.
        string bind_fb(HttpListenerRequest req, byte[] body) { return Json(new { error_code = 9 }); }   // open_account_db_failed
        string bind_qq(HttpListenerRequest req, byte[] body) { return Json(new { error_code = 9 }); }
        string bind_wx(HttpListenerRequest req, byte[] body) { return Json(new { error_code = 9 }); }
        string link_device(HttpListenerRequest req, byte[] body) { return Json(new { error_code = 9 }); }

        // Store receipts cannot be checked without the stores.
        string validate_google_play(HttpListenerRequest req, byte[] body) { return Json(new { error_code = 4 }); }   // store_validation_curl_exec_error
        string validate_app_store(HttpListenerRequest req, byte[] body) { return Json(new { error_code = 4 }); }

        string report_crash(HttpListenerRequest req, byte[] body)
        {
            JObject report = Param(req, "report");
            if (report != null) Console.Error.WriteLine("crash report: {0}", report.ToString(Formatting.None));
            return Json(new { error_code = 0 });
        }

        string upload_review_screenshot(HttpListenerRequest req, byte[] body)
        {
            // multipart form: the file part and "account" (hex of the account name)
            string text = Encoding.Latin1.GetString(body);
            int at = text.IndexOf("name=\"account\"", StringComparison.Ordinal);
            if (body.Length == 0 || at < 0) return Json(new { error_code = 1 });   // wrong_params
            int start = text.IndexOf("\r\n\r\n", at, StringComparison.Ordinal) + 4;
            int end = text.IndexOf("\r\n", start, StringComparison.Ordinal);
            string account = start < 4 || end < 0 ? null : FromHex(text.Substring(start, end - start).Trim());
            if (account == null || !World.Accounts.ContainsKey(account)) return Json(new { error_code = 4 });   // account_not_exists
            return Json(new { error_code = 0 });
        }
    }
}
