/// <summary>
/// Chooses between a thumbnail capture (0) and a full-size photo capture (1).
/// </summary>
public enum AN_CameraCaptureType {
	Thumbnail = 0,
	FullSizePhoto =1
}
