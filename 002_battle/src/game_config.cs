/*
 * Unity component that holds the client config sections as inspector-serialized objects and hands
 * each to the static GameConfig in Awake. If a client config JSON asset is assigned and parses,
 * its fixed, remote and local sections are pushed afterwards and replace the inspector values for
 * those three. A parse failure logs an error and keeps the inspector values.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class sorting_layer_config
{
	/// <summary>
	/// Start orders rise from normal UI through newbie guide, battle chat, chat and alerts to
	/// prompts. Because Unity draws higher orders on top, prompts cover alerts and alerts cover
	/// chat.
	/// </summary>
	public int normal_layer_order_start = 21;
	public int newbie_layer_order_start = 501;
	public int battle_mini_chat_layer_order = 801;
	public int chat_layer_order_start = 811;
	public int alert_layer_order_start = 1001;
	public int prompt_layer_order_start = 1201;
}

[System.Serializable]
public class network_config
{
	/// <summary> Web请求的超时时间(ms) </summary>
	public int www_timeout_ms = 2500;
	/// <summary> 连接服务器的超时时间(ms) </summary>
	public int connect_timeout_ms = 15 * 1000;
	/// <summary> Request返回超时时间(ms) </summary>
	public int request_timeout_ms = 20 * 1000;
	/// <summary> 当进入战斗等界面打断连接请求的持续多久重连后取消(ms) </summary>
	public int reconnect_mask_duration_ms = 3000;
	/// <summary> 等待连接服务器返回请求的持续多久后弹出等待界面(ms) </summary>
	public int wait_response_duration_ms = 5000;
	/// <summary> 尝试重连的间隔时间(ms) </summary>
	public int connect_retry_interval_ms = 3000;
	/// <summary> ping pong间隔时间(ms) </summary>
	public int ping_pong_interval_ms = 20 * 1000;
	/// <summary> 订单有效时间 </summary>
	public int sdk_response_duration_ms = 6000;
}

[System.Serializable]
public class php_config
{
	/// <summary>
	/// Each value is a script file name, not a full URL. The [Space] attributes only add spacing in
	/// the inspector.
	/// </summary>
	public string url_get_server_state = "get_server_state.php";
	[Space]
	public string url_report_crash = "report_crash.php";
	[Space]
	public string url_check_app_upgrade = "check_app_upgrade.php";
	public string url_check_dbc_update = "check_dbc_update.php";
	[Space]
	public string url_validate_goole_play = "validate_google_play.php";
	public string url_validate_app_store = "validate_app_store.php";
	[Space]
	public string url_get_auth_key = "get_auth_key.php";
	[Space]
	public string url_auth_account = "auth_account.php";
	public string url_auth_fb = "auth_fb.php";
	public string url_auth_qq = "auth_qq.php";
	public string url_auth_wx = "auth_wx.php";
	[Space]
	public string url_link_device = "link_device.php";
	public string url_bind_fb = "bind_fb.php";
	public string url_bind_qq = "bind_qq.php";
	public string url_bind_wx = "bind_wx.php";
	[Space]
	public string url_upload_review_screenshot = "upload_review_screenshot.php";
}

[System.Serializable]
public class patch_config
{
	/// <summary> StreamingAssets在Android的路径改变了 </summary>
	public string patch_path = "$persistent_data_path$/patch";
	/// <summary>
	/// File names only; no directory is part of these values.
	/// </summary>
	public string dbc_patch_info_file_name = "dbc_patch_info.json";
	public string intro_file_name = "intro.mp4";
	public string ab_load_config_file_name = "ab_load_config";
}

[System.Serializable]
public class fixed_config
{
	/// <summary> 获取初始信息的地址 </summary>
	public string[] url_get_primary_config;
}

public class primary_config
{
	/// <summary> 提审版本号 </summary>
	public string submit_version;
	public Dictionary<string, string> remote_config_url;
}

[System.Serializable]
public class remote_config
{
	/// <summary>
	/// Initial inspector values; a parsed client config JSON replaces the whole remote section.
	/// </summary>
	public string game_server_ip_or_dns = "www.game-server.example";
	public int game_server_port = 10001;
	[Space]
	public string chat_server_ip_or_dns = "www.game-server.example";
	public int chat_server_port = 9001;
	[Space]
	public string url_backend =  "http://www.game-server.example:5001/client";
}

[System.Serializable]
public class local_config
{
	public string developer_team_id;
	[Space]
	public bool get_primary_config;
	[Space]
	public bool check_app_version;
	public bool check_dbc_update;
	public bool use_asset_bundle;
	public bool check_server_state;
	[Space]
	public bool use_account_password;
	public bool show_fps;
	public bool is_debug;
}

[System.Serializable]
public class develop_config
{
	public int zone_id = 1;
	public string secret_key = "YOUR_SECRET_KEY"; // 密钥
}

public class game_config : MonoBehaviour
{
	/// <summary>
	/// Optional; when it is null, SetClientConfig returns at once and only the inspector sections
	/// apply.
	/// </summary>
	public TextAsset client_config_json;
	[Space]
	public sorting_layer_config sorting_layer_cfg;
	[Space]
	public network_config network_cfg;
	[Space]
	public php_config php_cfg;
	[Space]
	public patch_config asset_bundle_cfg;
	[Space]
	public fixed_config fixed_cfg;
	[Space]
	public remote_config remote_cfg;
	[Space]
	public local_config local_cfg;
	[Space]
	public develop_config develop_cfg;

	/// <summary>
	/// SetClientConfig runs last, so its fixed, remote and local sections override the ones set
	/// above.
	/// </summary>
	void Awake() {
		GameConfig.SetSortingLayerConfig(sorting_layer_cfg);
		GameConfig.SetNetworkConfig(network_cfg);
		GameConfig.SetPatchConfig(asset_bundle_cfg);
		GameConfig.SetPHPConfig(php_cfg);
		GameConfig.SetFixedConfig(fixed_cfg);
		GameConfig.SetRemoteConfig(remote_cfg);
		GameConfig.SetLocalConfig(local_cfg);
		GameConfig.SetDevelopConfig(develop_cfg);
		SetClientConfig();
	}

	private void SetClientConfig() {
		if (null == client_config_json) {
			return;
		}
		client_config cfg;
		// On failure the method returns before any Set call, so the inspector values already
		// pushed stay in force.
		if (!Utility.TryFromJson(client_config_json.text, out cfg)) {
			Debug.LogError("SetClientConfig:TryFromJson失败");
			return;
		}
		GameConfig.SetFixedConfig(cfg.fixed_cfg);
		GameConfig.SetRemoteConfig(cfg.remote_cfg);
		GameConfig.SetLocalConfig(cfg.local_cfg);
	}

	/// <summary>
	/// Private parse target that mirrors only the three sections the JSON may override.
	/// </summary>
	class client_config
	{
		public fixed_config fixed_cfg;
		public remote_config remote_cfg;
		public local_config local_cfg;
	}
}
