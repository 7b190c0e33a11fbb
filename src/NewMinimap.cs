/*
 * Draws a minimap centred on the player. InitMinimap shows the map image for the current level,
 * spawns a blip for each bus station plus one for the player, and sets isInit. From then on,
 * LateUpdate places every blip relative to the player, scales it by zoomLvl and can clamp it to
 * the rect. Unless LockRotation is set, the map frame turns with the player's heading. DestroyAll,
 * or a disable during the End state, clears the flag and destroys the spawned blips.
 */
using UnityEngine;

public class NewMinimap : CustomUnitySingleton<NewMinimap> {

	public bool LockRotation;
	public bool LockScale;
    public bool isInit = false;
	public Transform mainBlip;
	public Transform[] mapBlips;
	public Transform[] busStationBlips;
	public Transform busStationBlip;
	public bool KeepInBounds = true;
	public float Minscale = 1;
	
	/// <summary>
	/// Map axes for world X and Z; they stay at identity unless LockRotation is off, in which case
	/// LateUpdate rebuilds them from the player's right and forward vectors.
	/// </summary>
	private Vector2 xRotation = Vector2.right;
	private Vector2 yRotation = Vector2.up;
	
	/// <summary>
	/// Reference point for the transform methods; until LateUpdate assigns it, both
	/// TransformPosition and TransformRotation return zero.
	/// </summary>
	private Transform player;
    private Transform playerBlip;
	
	/// <summary>
	/// Map units per world unit in TransformPosition, and the uniform scale given to the blips.
	/// </summary>
	public float zoomLvl = 10;

    void LateUpdate()
	{
        if(isInit)
        { 
	        if (GameHud.Instance.player != null) { 
				player = GameHud.Instance.player.transform;
				// The player's own position always maps to the origin, so the player blip sits at
				// the map centre unless clamping moves it.
				Vector2 pos = TransformPosition(player.position);
				if (KeepInBounds) { 
					pos = MoveInside(pos);
				}
				
				if (!LockScale) { 
                    playerBlip.GetComponent<MapBlip>().MyRectTransform.localScale = new Vector3(zoomLvl, zoomLvl, 1);
				}

				if (!LockRotation) { 
                    playerBlip.GetComponent<MapBlip>().MyRectTransform.localEulerAngles = TransformRotation(player.eulerAngles);
					// These axes keep the player facing up on the map: when facing world +X, a
					// point 10 ahead maps to (0, 10 times zoomLvl), and a point to the right maps
					// to positive map X.
					xRotation = new Vector2(player.right.x, -player.right.z);
					yRotation = new Vector2(-player.forward.x, player.forward.z);
				}
                playerBlip.GetComponent<MapBlip>().MyRectTransform.localPosition = pos;
			} 
	        else
	        {
                print("Player not initialised");
	        }

            // This assumes at least one bus station, and busStationBlips must be as long as
            // busStations; InitMinimap sets isInit only when a level has stations.
            Vector2[] posBus = new Vector2[GameHud.Instance.currentLevel.busStations.Length];
            if (GameHud.Instance.currentLevel.busStations[0] != null)
	        { 
		        for (int i = 0; i < GameHud.Instance.currentLevel.busStations.Length; i++) {
			        posBus[i] = TransformPosition(GameHud.Instance.currentLevel.busStations[i].transform.position);
			        if (KeepInBounds) { 
				        posBus[i] = MoveInside(posBus[i]);
			        }
			
			        if (!LockScale) { 
                        busStationBlips[i].GetComponent<MapBlip>().MyRectTransform.localScale = new Vector3(zoomLvl, zoomLvl, 1);
			        }

			        if (!LockRotation) { 
                        busStationBlips[i].GetComponent<MapBlip>().MyRectTransform.localEulerAngles = TransformRotation(GameHud.Instance.currentLevel.busStations[i].transform.eulerAngles);
			        }
			        // The MapBlip on the same object computes this same placement from the same
			        // target in its own LateUpdate.
			        busStationBlips[i].GetComponent<RectTransform>().localPosition = posBus[i];
		        }
	        }
        }
		
	}
	
	public Vector2 TransformPosition(Vector3 position)
	{
        if (player != null)
        { 
			Vector3 dif = position-player.position;
			// World X and Z offsets are projected onto the two map axes and then scaled; an offset
			// of (3, 0, 4) with identity axes and zoomLvl 10 gives (30, 40).
			Vector2 point = ((dif.x*xRotation) + (dif.z*yRotation));
			point *= zoomLvl;
			return point;
		}
        else
        {
            return Vector2.zero;
        }
	}

    public Vector3 TransformRotation(Vector3 rotation)
	{
        if (player != null)
        { 
			// With rotation locked, an icon turns by its own yaw only; otherwise it turns by its
			// yaw relative to the player, so the player blip gets 0.
			if(LockRotation){ 
				return new Vector3(0, 0, -rotation.y);
			}
			return new Vector3(0, 0, player.eulerAngles.y-rotation.y);
       } 

        return Vector3.zero;
	}

    public Vector2 MoveInside(Vector2 point)
	{
        // Clamps each coordinate into this RectTransform's local rect, so an off-map target is
        // pinned to the nearest edge or corner.
        Rect rect = GetComponent<RectTransform>().rect;
		point = Vector2.Max (point, rect.min);
		point = Vector2.Min (point, rect.max);
		return point;

	}

    public void OnDisable()
    {
        // Teardown happens only when the component is disabled in the End state; a disable
        // mid-game keeps the blips, and they resume on re-enable.
        if (GameHud.Instance.currentState == GameHud.ParkingState.End)
        {
            isInit = false;
        }

        for (int i = 0; i < busStationBlips.Length; i++)
        {
            if (busStationBlips[i] != null && GameHud.Instance.currentState == GameHud.ParkingState.End )
            {
               Destroy(busStationBlips[i].gameObject);
            }
        }

        if (playerBlip != null && GameHud.Instance.currentState == GameHud.ParkingState.End)
        {
            Destroy(playerBlip.gameObject);
        }
    }

    public void InitMinimap()
    {
        for (int i = 0; i < mapBlips.Length; i++ )
        {
            mapBlips[i].gameObject.SetActive(false);
        }

        // mapBlips is indexed by DataManager.currentLevel, so it needs an entry for each level.
        mapBlips[DataManager.Instance.currentLevel].gameObject.SetActive(true);

        // With no bus stations, nothing is spawned and isInit is not set here.
        if (GameHud.Instance.currentLevel.busStations.Length > 0)
        {
            busStationBlips = new Transform[GameHud.Instance.currentLevel.busStations.Length];
            for (int i = 0; i < busStationBlips.Length; i++)
            {
                busStationBlips[i] = Instantiate(busStationBlip);
                busStationBlips[i].transform.SetParent(gameObject.transform, false);
                // MyRectTransform and target are filled before the new blip's Start runs, so this
                // component's LateUpdate can use them in the same frame.
                busStationBlips[i].GetComponent<MapBlip>().MyRectTransform = busStationBlips[i].GetComponent<RectTransform>();
                busStationBlips[i].GetComponent<MapBlip>().target = GameHud.Instance.currentLevel.busStations[i].transform;
            }

            playerBlip = Instantiate(mainBlip);
            playerBlip.transform.SetParent(gameObject.transform, false);
            playerBlip.GetComponent<MapBlip>().MyRectTransform = playerBlip.GetComponent<RectTransform>();
            playerBlip.GetComponent<MapBlip>().target = GameHud.Instance.player.transform;

            isInit = true;
        }
    }

    public void DestroyAll()
    {
        // isInit is cleared first so LateUpdate stops touching the blips; Destroy removes them
        // only at the end of the frame.
        isInit = false;
        for (int i = 0; i < busStationBlips.Length; i++)
        {
            if (busStationBlips[i] != null)
            {
                Destroy(busStationBlips[i].gameObject);
            }
        }

        if (playerBlip != null)
        {
            Destroy(playerBlip.gameObject);
        }
    }
}
