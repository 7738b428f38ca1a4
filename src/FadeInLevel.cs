/// <summary>
/// After each level load, draws a black full-screen overlay that fades from opaque to clear over
/// one second, then stops drawing it.
/// </summary>
[System.Serializable]
public class FadeInLevel : UnityEngine.MonoBehaviour
{
    public bool isFading;

    public UnityEngine.Texture2D theTexture;

    private float startTime;

    public FadeInLevel()
    {
    }

    public virtual void Start()
    {

    }

    public virtual void OnLevelWasLoaded()
    {

        // Marks when the fade starts, so the alpha in OnGUI can be measured from this moment.
        this.startTime = UnityEngine.Time.time;
        this.isFading = true;
    }

    public virtual void Update()
    {

    }

    public virtual void OnGUI()
    {

        if (this.isFading)
        {
            // A lower depth draws this overlay in front of GUI scripts that use a higher depth.
            UnityEngine.GUI.depth = -10;

            UnityEngine.GUI.color = UnityEngine.Color.black;
            UnityEngine.Color color = UnityEngine.GUI.color;
            // Mathf.Lerp clamps its third argument to [0,1], so 0.25 seconds after load the alpha
            // is 0.75.
            color.a = UnityEngine.Mathf.Lerp(1.0f, 0.0f, (UnityEngine.Time.time - this.startTime));
            UnityEngine.GUI.color = color;

            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), theTexture);

            // The clamp makes the alpha exactly 0 once a full second has passed, so this equality
            // check does end the fade.
            if (UnityEngine.GUI.color.a == 0)
                this.isFading = false;
        }
    }

    public virtual void Main()
    {
    }
}
