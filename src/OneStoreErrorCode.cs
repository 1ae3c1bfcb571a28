/*
 * Maps numeric error codes to display messages. Code 0 means no error and yields an empty string,
 * and any code not listed falls back to a generic message.
 */
using UnityEngine;

class OneStoreErrorCode
{
	public static string GetErrorMsg(int errorCode)
	{
		switch (errorCode)
		{
			case 0: return string.Empty;
			case -1: return "라이브러리 내부 에러 발생";
			case -2: return "IapWeb 액티비티 설정이 잘못되었습니다.";
			case -3: return "라이브러리에서 정의한 meta-data 설정이 누락되었습니다.";
			case -4: return "네트워크가 비활성 상태입니다.";
			case -5: return "요청 데이터가 규격과 맞지 않습니다.";
			case -6: return "라이브러리에서 요구하는 권한 설정이 누락되었습니다.";
			case -100: return "웹뷰 관련 에러 발생";
			case -101: return "웹뷰에서 에러 발생";
		}

		return "알 수 없는 에러가 발생";
	}
}
