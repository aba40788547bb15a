namespace Valvador
{
	/// <summary>
	/// タチバナの口座区分
	/// </summary>
	public enum KouzaKubun
	{
		特定口座,
		一般口座
	}
}
