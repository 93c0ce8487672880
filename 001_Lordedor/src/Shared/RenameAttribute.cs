using UnityEngine;

/// <summary>
/// 인스펙터에 필드를 다른 이름으로 보여준다(구분선처럼 쓰는 이름 포함). 실행에는 영향이 없다.
/// </summary>
public class RenameAttribute : PropertyAttribute
{
	public readonly string NewName;

	public RenameAttribute(string name)
	{
		NewName = name;
	}
}
