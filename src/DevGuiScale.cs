using UnityEngine;

[SerializePrivateVariables]
public class DevGuiScale : MonoBehaviour {

	/// <summary>
	/// The scaleables.
	/// </summary>
	private UIRoot[] scaleables;
	
	public UIRoot[] Scaleables 
	{
        get { return scaleables; }
        set { scaleables = value; }
    }
	
	private GlobalVariables globals;
	
	private float unityScale = 1f;
    /// <summary>
	/// Skalierungsfaktor für iPad
	/// </summary>
	private float iPadScale = 0.75f;
	
	public float UnityScale 
	{
        get { return unityScale; }
        set { unityScale = value; }
    }
	
    /// <summary>
	/// Skalierungsfaktor für Android Tablets
	/// </summary>
	private float androidScale = 0.9f;
	
	public float IPadScale 
	{
        get { return iPadScale; }
        set { iPadScale = value; }
    }
	
	private float ratio3_2 = 0.85f;
	
	public float AndroidScale 
	{
        get { return androidScale; }
        set { androidScale = value; }
    }
	
	public float Ratio3_2 
	{
        get { return ratio3_2; }
        set { ratio3_2 = value; }
    }
	
	public GlobalVariables Globals 
	{
        get { return globals; }
        set { globals = value; }
    }
	
	/// <summary>
	/// The scale fields and this enum are not read in Awake; only the measured screen aspect
	/// decides the scale.
	/// </summary>
	public enum Platform {unity, iPad, androidTablet, aspect3_2};
	public Platform platform;
	
	void Awake()
	{
        // Buckets width/height into a scale: below 1.4 (e.g. 4:3 = 1.33) gives 0.75, up to 1.5
        // (3:2) gives 0.85, below 1.7 (e.g. 16:10 = 1.6) gives 0.9, anything wider (e.g. 16:9 =
        // 1.78) gives 1.
        int width = Screen.width;
        int height = Screen.height;
        float aspect = (float)width / height;

        if (aspect < 1.4)
            PlayerPrefs.SetFloat("AspectRatio", 0.75f);

        else if (aspect <= 1.5)
            PlayerPrefs.SetFloat("AspectRatio", 0.85f);

        else if (aspect < 1.7)
        {
            Debug.LogError("AspectRation == 0.9f");
            PlayerPrefs.SetFloat("AspectRatio", 0.9f);
        }

        else
            PlayerPrefs.SetFloat("AspectRatio", 1f);
 
 
		// Special check for load first time the game.
		if(Application.loadedLevelName == "Preload")
		{
			// If we have a PlayerPref for AspectRatio, and AespectRation != 0f, load Main scene
			if(PlayerPrefs.HasKey("AspectRatio") && (PlayerPrefs.GetFloat("AspectRatio") != 0))
			{
				Application.LoadLevel("ReleaseIOS");
			}
		}
	}
}
