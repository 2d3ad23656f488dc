/// <summary>
/// The base of every message to and from the game server: op names the operation.
/// </summary>
public class GameAssumpsit
{
    public int op;
}
