/// <summary>
/// Two-valued answer enum in which Yes is 0 and No is 1.
/// </summary>
public enum AN_Bool {
	Yes = 0,
	No = 1
}
