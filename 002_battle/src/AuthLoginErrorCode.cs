/// <summary>
/// Msdk 授权登录返回的错误码
/// </summary>
public enum AuthLoginErrorCode {
    /// <summary>
    /// 授权成功
    /// </summary>
    ok = 0,
    /// <summary>
    /// WWW 发生错误
    /// </summary>
    www_error,
    /// <summary>
    /// WWW.text转换成AuthKey对象失败
    /// </summary>
    read_auth_key_json_failed,
    /// <summary>
    /// 获取 md5/b2 密钥失败
    /// </summary>
    get_auth_key_failed,
    /// <summary>
    /// 返回的结果不是json格式或者不是正常结果
    /// </summary>
    read_response_json_failed,
    /// <summary>
    /// 登录失败，登录方式有误。
    /// </summary>
    wrong_login_type
}
