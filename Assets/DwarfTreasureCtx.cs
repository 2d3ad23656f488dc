/// <summary>
/// A server record carried in the generated messages.
/// </summary>
public class DwarfTreasureCtx
{
}
