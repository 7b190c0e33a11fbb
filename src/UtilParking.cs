using UnityEngine;

/// <summary>
/// Shared helpers for materials, angles, time text and opening links.
/// </summary>
public static class UtilParking {

	/// <summary>
	/// Sets the alpha.
	/// </summary>
	/// <param name="gameObj">Game object.</param>
	/// <param name="alphaValue">Alpha value.</param>
	public static void SetAlpha(GameObject gameObj, float alphaValue){
		// Renderer.material makes a per-object material copy, so shared materials are left alone.
		Material mat = gameObj.GetComponent<Renderer> ().material;
		Color matCol = mat.color;
		matCol.a = alphaValue;
		mat.color = matCol;
	}

	/// <summary>
	/// Calculates the angle differente between two specified Euler angles.
	/// </summary>
	/// <returns>The angle difference of Euler angle.</returns>
	/// <param name="value">Value.</param>
	public static float NormalizeAngleDeg(float value)
	{
		value *= Mathf.Deg2Rad;
		return Mathf.Atan2(Mathf.Sin(value), Mathf.Cos(value)) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// Shorts the angle dif deg.
	/// </summary>
	/// <returns>The angle dif deg.</returns>
	/// <param name="val1">Value1.</param>
	/// <param name="val2">Value2.</param>
	public static float ShortAngleDifDeg(float val1, float val2)
	{
		// Shortest signed difference, e.g. 350 and 10 give -20.
		return NormalizeAngleDeg(val1 - val2);
	}

	/// <summary>
	/// Formats the seconds.
	/// </summary>
	/// <returns>The seconds.</returns>
	/// <param name="time">Time.</param>
	public static string FormatSeconds(float time)
	{
		// Minutes and seconds from truncated seconds, e.g. 125.7 gives "02:05".
		return string.Format("{0:D2}:{1:D2}", (int)time / 60, (int)time % 60);
	}
		
	/// <summary>
	/// Method used to open a specified URL (URI).
	/// </summary>
	/// <param name="url">URL.</param>
	public static void OpenURL(string url)
	{			
		Debug.Log ("Open Url: " + url);		
		if (Application.isWebPlayer) {
			// Escapes backslashes and quotes before the URL is put in a JavaScript string.
			string safeUrl = url == null ? string.Empty : url.Replace("\\", "\\\\").Replace("'", "\\'");
			Application.ExternalEval("window.location='" + safeUrl + "';");
		} else {
			Application.OpenURL(url);	
		}
	}
}
