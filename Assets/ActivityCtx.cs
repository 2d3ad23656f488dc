using System;

/// <summary>
/// One running activity from the message centre's list: its type (EAcitivityType) as id, when it was
/// received and when it ends, and its flag (a discount rate, a day index or comma-separated texts and ids).
/// </summary>
public class ActivityCtx
{
    public int id;
    public DateTime start;
    public DateTime end;
    public string flag = string.Empty;
}
