/// <summary>
/// Shared rules of the game.
/// </summary>
public class Common
{
    // 关卡分数对应的评价:F<60<=C<70<=B<80<=A<90<=S<95<=SS<100<=SSS
    public static EMissionEvaLV MissionEvaLvByScore(int score)
    {
        // Zero or below gives no rating; for example, 85 passes every earlier test and returns A
        // at the fifth check, and 100 or more gives SSS.
        if (score <= 0) return EMissionEvaLV.EMISSIONEVA_LV_NONE;
        if (score < 60) return EMissionEvaLV.EMISSIONEVA_LV_F;
        if (score < 70) return EMissionEvaLV.EMISSIONEVA_LV_C;
        if (score < 80) return EMissionEvaLV.EMISSIONEVA_LV_B;
        if (score < 90) return EMissionEvaLV.EMISSIONEVA_LV_A;
        if (score < 95) return EMissionEvaLV.EMISSIONEVA_LV_S;
        if (score < 100) return EMissionEvaLV.EMISSIONEVA_LV_SS;
        return EMissionEvaLV.EMISSIONEVA_LV_SSS;
    }
}
