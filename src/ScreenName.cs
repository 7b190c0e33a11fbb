/// <summary>
/// Names the three screens, Titlescreen, Garage and Game; Titlescreen is the enum's default value.
/// </summary>
public enum ScreenName { Titlescreen, Garage, Game }
