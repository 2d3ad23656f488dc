/*
 * Generates a random nickname for a new account, shows it in a label, checks it and posts it to
 * the server. Start fills the lookup lists and loads the name parts, then draws a first name, so
 * InitSpecialChar must run before RandomName. CommitUserName reads the label text and rejects
 * empty text or text with a listed character. It then sends a Base64-encoded name and branches on
 * the server's result code. For result 10 it offers the last random name with a number appended,
 * which ReNameEvent applies.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class UserNameWindow : MonoBehaviour
{
	//窗口标题
	public GameObject m_TitleLabel;
	
	//用户名字
	public GameObject m_UserNameLabel;
	
	/// <summary>
	/// Cached label that both shows the generated name and supplies the text CommitUserName
	/// submits.
	/// </summary>
	private UILabel nameLab;
	
	/// <summary>
	/// Single-character strings that CheckSpecialChar refuses, including full-width punctuation and
	/// a plain space.
	/// </summary>
	private List<string> SpecialCharList = new List<string>();
	//修饰字符列表
	private List<string> SignCharList = new List<string>();
	
	//名字数据
	//第一位
	private List<string> NameList1 = new List<string>();
	//第二位
	private List<string> NameList2 = new List<string>();
	//第三位
	private List<string> NameList3 = new List<string>();
	//第四位
	private List<string> NameList4 = new List<string>();
	
	/// <summary>
	/// Last name produced by RandomName, kept apart from the label so the rename offer builds on
	/// it.
	/// </summary>
	private string m_tempName = string.Empty;
	/// <summary>
	/// Number from 1 to 99 drawn when the server returns result 10, appended to m_tempName by
	/// ReNameEvent.
	/// </summary>
	private string m_tempNum = string.Empty;

	// Use this for initialization
	void Start ()
	{
		m_TitleLabel.GetComponent<UILabel>().text = "创建用户名称";

		nameLab = m_UserNameLabel.GetComponent<UILabel>();
		
		InitSpecialChar();
		
		RandomName();
	}
	
	//初始化特殊字符监测
	void InitSpecialChar()
	{
		// Clearing first means a second call does not duplicate the entries of these two lists.
		SpecialCharList.Clear();
		SpecialCharList.Add("_");
		SpecialCharList.Add("[");
		SpecialCharList.Add("]");
		SpecialCharList.Add("{");
		SpecialCharList.Add("}");
		SpecialCharList.Add(";");
		SpecialCharList.Add(":");
		SpecialCharList.Add("'");
		SpecialCharList.Add("\"");
		SpecialCharList.Add("/");
		SpecialCharList.Add(",");
		SpecialCharList.Add(".");
		SpecialCharList.Add("。");
		SpecialCharList.Add("，");
		SpecialCharList.Add("<");
		SpecialCharList.Add(">");
		SpecialCharList.Add("?");
		SpecialCharList.Add("-");
		SpecialCharList.Add("=");
		SpecialCharList.Add("+");
		SpecialCharList.Add("!");
		SpecialCharList.Add("@");
		SpecialCharList.Add("#");
		SpecialCharList.Add("$");
		SpecialCharList.Add("%");
		SpecialCharList.Add("^");
		SpecialCharList.Add("&");
		SpecialCharList.Add("*");
		SpecialCharList.Add("(");
		SpecialCharList.Add(")");
		SpecialCharList.Add("~");
		SpecialCharList.Add("`");
		SpecialCharList.Add("￥");
		SpecialCharList.Add("·");
		SpecialCharList.Add("【");
		SpecialCharList.Add("】");
		SpecialCharList.Add("《");
		SpecialCharList.Add("》");
		SpecialCharList.Add(" ");
		
		// Each digit and capital letter sits between empty strings, giving 37 empties among 73
		// entries, so a draw adds no character 37 times in 73.
		SignCharList.Clear();
		SignCharList.Add("");
		SignCharList.Add("0");
		SignCharList.Add("");
		SignCharList.Add("1");
		SignCharList.Add("");
		SignCharList.Add("2");
		SignCharList.Add("");
		SignCharList.Add("3");
		SignCharList.Add("");
		SignCharList.Add("4");
		SignCharList.Add("");
		SignCharList.Add("5");
		SignCharList.Add("");
		SignCharList.Add("6");
		SignCharList.Add("");
		SignCharList.Add("7");
		SignCharList.Add("");
		SignCharList.Add("8");
		SignCharList.Add("");
		SignCharList.Add("9");
		SignCharList.Add("");
		SignCharList.Add("A");
		SignCharList.Add("");
		SignCharList.Add("B");
		SignCharList.Add("");
		SignCharList.Add("C");
		SignCharList.Add("");
		SignCharList.Add("D");
		SignCharList.Add("");
		SignCharList.Add("E");
		SignCharList.Add("");
		SignCharList.Add("F");
		SignCharList.Add("");
		SignCharList.Add("G");
		SignCharList.Add("");
		SignCharList.Add("H");
		SignCharList.Add("");
		SignCharList.Add("I");
		SignCharList.Add("");
		SignCharList.Add("J");
		SignCharList.Add("");
		SignCharList.Add("K");
		SignCharList.Add("");
		SignCharList.Add("L");
		SignCharList.Add("");
		SignCharList.Add("M");
		SignCharList.Add("");
		SignCharList.Add("N");
		SignCharList.Add("");
		SignCharList.Add("O");
		SignCharList.Add("");
		SignCharList.Add("P");
		SignCharList.Add("");
		SignCharList.Add("Q");
		SignCharList.Add("");
		SignCharList.Add("R");
		SignCharList.Add("");
		SignCharList.Add("S");
		SignCharList.Add("");
		SignCharList.Add("T");
		SignCharList.Add("");
		SignCharList.Add("U");
		SignCharList.Add("");
		SignCharList.Add("V");
		SignCharList.Add("");
		SignCharList.Add("W");
		SignCharList.Add("");
		SignCharList.Add("X");
		SignCharList.Add("");
		SignCharList.Add("Y");
		SignCharList.Add("");
		SignCharList.Add("Z");
		SignCharList.Add("");
		
		//读取名字数据
		TextAsset txt = Resources.Load("NameList", typeof(TextAsset)) as TextAsset;
		// Each line must hold exactly four comma-separated parts, one per list; other lines are
		// skipped, so the four lists stay the same length, and a missing asset leaves them empty.
		if (txt != null)
		{
			StringReader txtReader = new StringReader(txt.text);
			if (txtReader != null)
			{
				string lineStr = null;
				while ((lineStr = txtReader.ReadLine ()) != null)
				{
					string[] str = lineStr.Split(',');
					if (str.Length == 4)
					{
						NameList1.Add(str[0]);
						NameList2.Add(str[1]);
						NameList3.Add(str[2]);
						NameList4.Add(str[3]);
					}
				}
				txtReader.Close();
			}
		}
	}
	
	//特殊字符监测
	string CheckSpecialChar(string str)
	{
		// Scans left to right and returns only the first listed character, e.g. "a_b." returns
		// "_"; empty means none found.
		for (int i=0; i<str.Length; i++)
		{
			string strbuff = str[i].ToString();
			//特殊字符
			if (SpecialCharList.Contains(strbuff))
			{
				return strbuff;
			}
		}
		
		return string.Empty;
	}
	
	//清空昵称标签
	void ClearNameLable()
	{
		nameLab.text = string.Empty;
	}
	
	//随机昵称
	void RandomName()
	{
		// Builds sign + four name parts + sign, e.g. "", "Ab", "c", "d", "e", "7" give "Abcde7";
		// each name list needs at least one entry to be indexed, and int Random.Range excludes
		// Count.
		string str = string.Empty;
		str += SignCharList[Random.Range(0, SignCharList.Count)];
		str += NameList1[Random.Range(0, NameList1.Count)];
		str += NameList2[Random.Range(0, NameList2.Count)];
		str += NameList3[Random.Range(0, NameList3.Count)];
		str += NameList4[Random.Range(0, NameList4.Count)];
		str += SignCharList[Random.Range(0, SignCharList.Count)];
		
		nameLab.text = str;
		m_tempName = str;
	}
	
	//确认名字
	void CommitUserName()
	{
		string str = nameLab.text;
		// Empty text shows a notice and sends nothing.
		if (str.Length == 0)
		{
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "名称不能为空哦！", SendMessageOptions.DontRequireReceiver);
			return;
		}
		
		string strResult = CheckSpecialChar(str);
		//有特殊字符
		if (strResult != string.Empty)
		{
			CueWindow.GetInit().Open("存在特殊字符【"+strResult+"】,请重新注册！", E_CueType.NoneButton, ClearNameLable);
			return;
		}
		
		// Opens the loading overlay before the request; the failure branches below close it.
		SmallLoading.GetInit().Open(0.0f, false);
		
		CSAskCreateLady state = new CSAskCreateLady();
		state.uid = Singleton<PlayerHelper>.InStance().mUID;
		// The name travels Base64-encoded, with b64 set to 1 beside it.
		state.name = Base64Util.Encode(str);
		state.b64 = 1;
		
		//请求修改名称
		UnityHttpHelper.InStance().PostLit(state, 10000, delegate(Newtonsoft.Json.Linq.JObject resp)
		{
			int nResult =  (int)resp["result"];
			switch(nResult)
			{
			case 8:
			case 9:
				Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "名称不符合规范", SendMessageOptions.DontRequireReceiver);
				SmallLoading.GetInit().Close();
				break;
			case 10:
				// int Random.Range excludes 100, so the suffix is 1 to 99, e.g. "Lily" may be
				// offered as "Lily42"; the TwoButton dialog calls ReNameEvent.
				m_tempNum = Random.Range(1, 100).ToString();
				CueWindow.GetInit().Open(
					string.Format("该名称已存在,是否使用【{0}】作为游戏昵称！", m_tempName+m_tempNum),
					E_CueType.TwoButton, ReNameEvent);
				SmallLoading.GetInit().Close();
				break;
			case (int)E_EACT.E_EACT_SUCCEED:
				StatAgent.onEvent(88.ToString());
				Base.GetInit().GetWindow("Panel-StartWindow").SendMessage("RequestBasicDataFromServer", SendMessageOptions.DontRequireReceiver);
				SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);

				if(!Application.isEditor)
				{
					// Runs only outside the editor and reads the name from PlayerHelper, not from
					// the submitted text.
					ShareManager.GetInit().SetNickName(Singleton<PlayerHelper>.InStance().mName);
				}
				break;
			default:
				StatAgent.onEvent(89.ToString());
				GameData.ShowNotice(nResult);
				SmallLoading.GetInit().Close();
				break;
			}
		}
		,false);
	}
	
	//新昵称
	void ReNameEvent()
	{
		// Rebuilds from m_tempName, the last random name, not the label's current text; the user
		// must commit again to submit it.
		nameLab.text = m_tempName+m_tempNum;
	}
}
