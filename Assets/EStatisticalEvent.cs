/// <summary>
/// Analytics events sent to the platform by number (StatAgent.onEvent).
/// </summary>
public enum EStatisticalEvent
{
    EveExcodeSuccess = 90,      //兑换码兑换成功
    EveExcodeFail = 91,         //兑换码兑换失败
}
