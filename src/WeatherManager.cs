/*
 * Switches the scene's look between day, night and weather presets by rewriting global
 * RenderSettings and material textures. Winter, Sunny and Night are serializable texture bundles
 * filled in from the inspector. Day and Night change the skybox, ambient and fog colors and the
 * _LightMap textures. Winter, Spring and CarrerWeather swap the _MainTex textures, and Rainy and
 * Fog change fog density, so a time-of-day call and a season call combine. Since these fields are
 * Material references, the edits reach every renderer that uses the same material.
 */
using UnityEngine;

[System.Serializable]
public class Winter
{
	public Texture baseWinterEnvironment;
	public Texture winterLightmap;
	public Texture winterAssets;
	public Texture assetsLightmap;
}
[System.Serializable]
public class Sunny
{
	public Texture baseSunnyEnvironment;
	public Texture sunnyLightmap;
	public Texture sunnyAssets;
	public Texture assetsLightmap;
}
[System.Serializable]
public class Night
{
	public Texture baseNightEnvironment;
	public Texture nightLightmap;
	public Texture nightAssets;
	public Texture assetsLightmap;
}
public class WeatherManager : CustomUnitySingleton<WeatherManager>
{
	public GameObject[] tiles;
	public Material environment;
	public Material folliage;
	public Material assets;
	[Space(10)]
	public Texture folliageNormal;
	public Texture folliageWinter;
	public Material[] skyboxes;

	[Space(10)]
	public Color nightColor = new Color(1,1,1,1);
	public Color sunnyColor = new Color(0.9098f, 0.8863f, 1, 1);
	public Color winterColor = new Color(1, 1, 1, 1);

	public Color nightFog= new Color(0.0118f, 0.0196f, 0.1686f, 1);
	public Color sunnyFog= new Color(0.8353f, 0.8902f, 1f, 1);
	public Color winterFog= new Color(1, 1, 1, 1);

	public Winter winter=new Winter();
	public Sunny sunny=new Sunny();
	public Night night=new Night();

	internal bool isDay=true;
	internal bool rain=false;
	public void Day(){
		isDay = true;
		// Uses skyboxes[1], and Night uses skyboxes[0], so the array needs at least two entries.
		RenderSettings.skybox = skyboxes [1];
		RenderSettings.ambientSkyColor=sunnyColor;
		RenderSettings.fogColor = sunnyFog;
		environment.SetTexture("_LightMap",sunny.sunnyLightmap);
		assets.SetTexture("_LightMap",sunny.assetsLightmap);
		// Refreshes environment lighting after the skybox and ambient color change.
		DynamicGI.UpdateEnvironment();
	}
	public void Night()
	{
		isDay = false;
		RenderSettings.skybox = skyboxes [0];
		RenderSettings.ambientSkyColor=nightColor;
		RenderSettings.fogColor = nightFog;
		environment.SetTexture("_LightMap",night.nightLightmap);
		assets.SetTexture("_LightMap",night.assetsLightmap);
		DynamicGI.UpdateEnvironment();
	}
	public void Winter()
	{
		// Zero density clears the fog that Fog sets, but RenderSettings.fog itself is left as it
		// is.
		RenderSettings.fogDensity = 0;
		environment.SetTexture("_MainTex",winter.baseWinterEnvironment);
		assets.SetTexture("_MainTex",winter.winterAssets);
		folliage.SetTexture("_MainTex",folliageWinter);
		rain = false;
		DynamicGI.UpdateEnvironment();
	}
	public void Spring()
	{
		RenderSettings.fogDensity = 0;
		environment.SetTexture("_MainTex",sunny.baseSunnyEnvironment);
		assets.SetTexture("_MainTex",sunny.sunnyAssets);
		folliage.SetTexture("_MainTex",folliageNormal);
		rain = false;
		DynamicGI.UpdateEnvironment();
	}
	public void CarrerWeather()
	{
		// Uses the same textures as Spring, and also turns fog on at zero density.
		environment.SetTexture("_MainTex",sunny.baseSunnyEnvironment);
		assets.SetTexture("_MainTex",sunny.sunnyAssets);
		folliage.SetTexture("_MainTex",folliageNormal);
		rain = false;
		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0;
		DynamicGI.UpdateEnvironment();
	}

	public void Rainy()
	{
		// Changes no textures or lighting; apart from clearing fog density, its only effect is the
		// rain flag.
		rain = true;
		RenderSettings.fogDensity = 0;
	}
	public void Fog()
	{
		rain = false;
		RenderSettings.fog = true;
		// Raises density to 0.03 and clears rain, so Fog and Rainy are never both active.
		RenderSettings.fogDensity = 0.03f;
		DynamicGI.UpdateEnvironment();
	}
}
