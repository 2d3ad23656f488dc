/// <summary>
/// Server reply codes and request settings shared by the scripts. Success is 2 throughout.
/// </summary>
public enum HTTP_PORT
{
    PORT_TEST = 10000,   //测试服请求超时(毫秒)
}

public enum E_EACT
{
    E_EACT_SUCCEED = 2,
}

public enum STATUSCODE
{
    OK = 2,
    NOT_ENROLL = 11,   //尚未参赛
}

public enum NoticeType
{
    Notice_Success = 2,
}

public enum PlayerRequstState
{
    RS_ASKLASTWEENKRANKING_SUC = 2,   //上周排名请求成功
}
