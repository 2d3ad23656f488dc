/// <summary>
/// A server record carried in the generated messages: the monthly sign-in prize of one day.
/// </summary>
public class LadiesMonthlyAttendCtx
{
    public int day;
    public int type;
    public int param;
}
