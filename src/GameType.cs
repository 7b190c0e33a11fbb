/// <summary>
/// The two game modes, Career and Arcade; Career is the enum's default value.
/// </summary>
public enum GameType { Career, Arcade }
