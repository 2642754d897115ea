/*
 * Maps an int code to a fixed Korean UI string through one switch. Codes 100 to 110 and 200 to 202
 * have text, and any other code returns an empty string.
 */
using UnityEngine;

public class UIString : MonoBehaviour {

	static public string StringData(int index)
	{
		string istring = string.Empty;

		switch(index)
		{
		case 100:
			istring = "보상 받을래요?";
			break;

		case 101:
			istring = "장착중인 아이템은 교체되어 사라져요. 그래도 구매할꺼죠?";
			break;

		case 102:
			// Contains a {0} placeholder, so callers must pass this text through string.Format
			// with a value.
			istring = "하... {0}개 있는데 또 나왔네...";
			break;

		case 103:
			istring = "이것은! 이것은! 못보던거다!!";
			break;

		case 104:
			istring = "보유중인 코인 부족해요. 코인을 조금 더 모아 오세요.";
			break;

		case 105:
			istring = "구매하시겠습니까?";
			break;

		case 106:
			istring = "택배 상자를 그만 열어 보시겠습니까?";
			break;

		case 107:
			istring = "이 꽝이 자네 꽝인가?";
			break;

		case 108:
			istring = "를 키워 보실려구요?";
			break;

		case 109:
			istring = "보유중인 하트석이 부족해요. 하트석을 조금 더 모아 오세요.";
			break;

		case 110:
			istring = "뽑기 코인을 구매 하시겠습니까?";
			break;

		case 200:
			istring = "교환";
			break;

		case 201:
			istring = "컬렉션 수집";
			break;

		case 202:
			istring = "광고보고 획득";
			break;
		}

		return istring;
	}
}
