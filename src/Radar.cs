/*
 * Draws an IMGUI minimap in a screen corner: a background, a player blip, a field-of-view blip,
 * and a blip for each object carrying the target tag of the current level type. Start picks that
 * tag and its texture and searches once. StartSearch makes LateUpdate refresh the target list
 * every frame until StopSearch runs. DrawBlip turns each object's position relative to
 * centerObject into an offset rotated by the player's heading and scaled by radarZoom and screen
 * height. Objects within radarMaxDistance are drawn at their place, and objects up to ten times
 * that distance are pinned to the rim. Pause moves the radar off screen, and Resume puts it back.
 */
using UnityEngine;

public class Radar : MonoBehaviour
{   
    public Texture blipPlayer;
    public Texture blipFOV;
    public Texture[] allBlips;
    Texture blipTargets;
    public Texture radarBG;
    public Transform centerObject;
    public float radarZoom;
    GameObject[] targets;
    bool isSearchOn = false;
    string targetTagFilter; 
    public float radarXAdjustRatio, radarYAdjustRatio;
    float radarX, radarY,radarUpdatedX,radarUpdatedY;
    float screenWidth, screenHeight;
    int originalBGLength=180;
    /// <summary>
    /// Reference background height. DrawBlip divides the drawn background height by it to scale
    /// world offsets into pixels.
    /// </summary>
    int originalBGHeight=183;
    float radarBGSize=3f;
    float radarBlipPos=2.22f,radarBlipSize = 45f,radarUpdatedBlipSize;
	float playerBlipPos = 2.2f, playerBlipSize = 9f, playerUpdatedBlipSize;
    float playerFOVBlipPosX = 3f,playerFOVBlipPosY=35f , playerFOVBlipSize = 20f;
    public float radarMaxDistance;
    float radarBoundaryDistance;
    Vector3 centerPos, extPos;
    float dist, dx, dz, deltay, bX, bY;
    float bXBoundary, bYBoundary;
    bool searchFlag;
	
	
	void Start () {
        // Whatever was assigned in the inspector is replaced by the object tagged Player.
        centerObject = GameObject.FindWithTag("Player").transform;
        screenWidth = Screen.width;
        screenHeight = Screen.height;

        // Example: radarMaxDistance 50 draws rim blips for targets up to 500 units away.
        radarBoundaryDistance = radarMaxDistance * 10;

        // Example: width 1920 and ratio 4 put the left edge at 1920 - 480 = 1440.
        radarX = Screen.width - Screen.width / (radarXAdjustRatio);
        radarY = Screen.height / radarYAdjustRatio;
        // A third of each screen dimension, matching the background size drawn in OnGUI.
        radarUpdatedX = Screen.width / (radarBGSize);
        radarUpdatedY = Screen.height / (radarBGSize);
        // Target blips are width/45 and the player blip is width/36, since 45 - 9 = 36.
        radarUpdatedBlipSize = Screen.width / radarBlipSize;
        playerUpdatedBlipSize = Screen.width / (radarBlipSize - playerBlipSize);

        // allBlips is indexed 0 to 6 in the order of these branches, so it needs seven textures in
        // that order.
        if (Variables.currentLevelType.Equals(Variables.LevelType.Humans))
        {
            targetTagFilter = "Human";
            blipTargets = allBlips[0];
        }

        else if (Variables.currentLevelType.Equals(Variables.LevelType.Shooter))
        {
            targetTagFilter = "Soldier";
            blipTargets = allBlips[1];
        }
        else if (Variables.currentLevelType.Equals(Variables.LevelType.Wolf))
        {
            targetTagFilter = "Wolf";
            blipTargets = allBlips[2];
        }
        else if (Variables.currentLevelType.Equals(Variables.LevelType.Bear))
        {
            targetTagFilter = "Bear";
            blipTargets = allBlips[3];
        }
        else if (Variables.currentLevelType.Equals(Variables.LevelType.Rabbit))
        {
            targetTagFilter = "Rabbit";
            blipTargets = allBlips[4];
        }
        else if (Variables.currentLevelType.Equals(Variables.LevelType.Stag))
        {
            targetTagFilter = "Stag";
            blipTargets = allBlips[5];
        }
        else if (Variables.currentLevelType.Equals(Variables.LevelType.Fox))
        {
            targetTagFilter = "Fox";
            blipTargets = allBlips[6];
        }
        isSearchOn = false;
        // The first search fills targets before OnGUI iterates it.
        SearchObjects(targetTagFilter);

	}
	
    void OnGUI()
    {
        GUI.DrawTexture(new Rect(radarX, radarY, screenWidth / radarBGSize, screenHeight / radarBGSize), radarBG, ScaleMode.ScaleToFit);
        // The player and FOV blips use centerObject itself, so the distance is 0 and they sit at
        // their fixed offsets.
        DrawBlip(centerObject.gameObject, blipPlayer);
        DrawBlip(centerObject.gameObject, blipFOV);
        DrawBlipsForTargets();
        
    }

    void LateUpdate()
    {
        if (isSearchOn)
        {
            SearchObjects(targetTagFilter);
        }
    }

    public void StartSearch(float searchTime)
    {
        isSearchOn = true;
        // Each call schedules its own stop, so after repeated calls the earliest stop ends the
        // search.
        Invoke("StopSearch", searchTime);
    }

    void StopSearch()
    {
        isSearchOn = false;
    }

    void SearchObjects(string tagName)
    {
        targets = GameObject.FindGameObjectsWithTag(tagName);
    }

    void DrawBlipsForTargets()
    {
        // In Humans levels, only targets closer than 60 units are passed on, in addition to
        // DrawBlip's own range rules.
        if (Variables.currentLevelType == Variables.LevelType.Humans)
        {
            for (int i = 0; i < targets.Length; i++)
            {
                // Destroyed objects test false, so stale entries are skipped until the next
                // search.
                if (targets[i])
                    if (Vector3.Distance(targets[i].transform.position, centerObject.transform.position) < 60)
                        DrawBlip(targets[i], blipTargets);
            }
        }
        else
        {
            for (int i = 0; i < targets.Length; i++)
            {
                if (targets[i])
                        DrawBlip(targets[i], blipTargets);
            }
        }
    }

    void DrawBlip(GameObject go, Texture aTexture)
    {
        centerPos = centerObject.position;

        if (go != null)
        {
            extPos = go.transform.position;
        }

        dist = Vector3.Distance(centerPos, extPos);

        dx = centerPos.x - extPos.x;
        dz = centerPos.z - extPos.z;

        // This gives the bearing in degrees, rotated by the player's yaw so the map turns with the
        // player. Example: a player at yaw 0 with a target straight ahead on +z gives dx 0 and
        // negative dz, so atan2 is 180 and deltay is -90. Then bX is 0 and bY is -dist, which
        // places the blip above the centre because GUI y grows downward.
        deltay = Mathf.Atan2(dx, dz) * 180 / Mathf.PI - 270 - centerObject.eulerAngles.y;

        bX = dist * Mathf.Cos(deltay * Mathf.Deg2Rad);
        bY = dist * Mathf.Sin(deltay * Mathf.Deg2Rad);

        // The same direction clamped to radarMaxDistance, used to pin far targets to the rim.
        bXBoundary = radarMaxDistance * Mathf.Cos(deltay * Mathf.Deg2Rad);
        bYBoundary = radarMaxDistance * Mathf.Sin(deltay * Mathf.Deg2Rad);

        // Example: height 1080 gives 360/183, about 1.97 pixels per world unit, before radarZoom
        // is applied.
        bX = bX * radarZoom * (radarUpdatedY / originalBGHeight);
        bY = bY * radarZoom * (radarUpdatedY / originalBGHeight);

        bXBoundary = bXBoundary * radarZoom * (radarUpdatedY / originalBGHeight);
        bYBoundary = bYBoundary * radarZoom * (radarUpdatedY / originalBGHeight);

        if (dist <= radarMaxDistance)
        {

            if (!aTexture.Equals(blipFOV) && !aTexture.Equals(blipPlayer))
            {
                // radarUpdatedX / 2.22 sits near the middle of the background, and the blip is
                // offset from there.
                GUI.DrawTexture(new Rect(radarX + radarUpdatedX / radarBlipPos + bX, radarY + radarUpdatedY / radarBlipPos + bY, radarUpdatedBlipSize, radarUpdatedBlipSize), aTexture);
            }
            if (aTexture.Equals(blipFOV))
            {
                // The FOV blip is sized width / (20 - 10.8), about width / 9.2, in both axes.
                GUI.DrawTexture(new Rect(radarX + radarUpdatedX / (playerFOVBlipPosX) + bX, radarY + radarUpdatedY / (playerFOVBlipPosY) + bY, screenWidth / (playerFOVBlipSize - playerBlipSize * 1.2f), Screen.width / (playerFOVBlipSize - playerBlipSize * 1.2f)), aTexture);
            }
            if (aTexture.Equals(blipPlayer))
            {
                GUI.DrawTexture(new Rect(radarX + radarUpdatedX / playerBlipPos + bX, radarY + radarUpdatedY / playerBlipPos + bY, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
            }
        }
        else if ((dist > radarMaxDistance && dist < radarBoundaryDistance))
        {

            // Only target blips are pinned to the rim, and anything beyond ten times
            // radarMaxDistance is not drawn.
            if (!aTexture.Equals(blipFOV) && !aTexture.Equals(blipPlayer))
            {
                GUI.DrawTexture(new Rect(radarX + radarUpdatedX / radarBlipPos + bXBoundary, radarY + radarUpdatedY / radarBlipPos + bYBoundary, radarUpdatedBlipSize, radarUpdatedBlipSize), aTexture);
            }

        }
    }

    public void Pause()
    {
        // -1220 moves the radar off the visible screen without stopping OnGUI.
        radarX = -1220;
        radarY = -1220;
    }

    public void Resume()
    {
        // The position is recomputed from the current Screen size, while the sizes cached in Start
        // stay unchanged.
        radarX = Screen.width - Screen.width / (radarXAdjustRatio);
        radarY = Screen.height / radarYAdjustRatio;
    }

}
