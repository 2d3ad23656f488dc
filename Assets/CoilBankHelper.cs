/// <summary>
/// The coin bank: whether each of its prizes has been taken (0 = not yet).
/// </summary>
public class CoilBankHelper : Singleton<CoilBankHelper>
{
    public int[] mGetPrizeFlag = new int[0];
}
