/// <summary>
/// Requests that the scripts send and the generated messages lack, in their form: op set in the constructor.
/// 60xx are the player's own data.
/// </summary>
public class CSAskLadyInfo : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskLadyInfo() {
		this.op = 6001;
	}
}
public class CSAskCreateLady : GameAssumpsit {
	public string uid = string.Empty;
	public string name = string.Empty;
	public int b64;
	public CSAskCreateLady() {
		this.op = 6002;
	}
}
