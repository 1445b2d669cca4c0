/*
 * Plays the intro. A full-size centred logo over a visible background moves up and shrinks while
 * the background fades. Timed Invoke calls start the motion at 0.8 s and stop it at 2.2 s. This
 * object and the music object survive scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class first_logo_animation : MonoBehaviour
{
    public RectTransform logo;
    public CanvasGroup bg;
    public float time;
    public GameObject music;

    private bool moveLogo = false;
    private float temp_pos_y = 0f;
    private float next_bg = 0f;
    /// <summary>
    /// Target height of 525 units above the centre. The motion is cut off at 2.2 s, so the logo
    /// stops wherever the lerp has reached by then.
    /// </summary>
    private float next_pos_y = 350f + 175f;

    private float temp_size = 1024f;
    private float next_size = 200f;

    private float temp_bg = 1f;

    void Start()
    {
        DontDestroyOnLoad(music);
        logo.localPosition = Vector3.zero;
        logo.sizeDelta = new Vector2(1024, 1024);
        bg.gameObject.SetActive(true);
        DontDestroyOnLoad(gameObject);
        // Volume is read as an int, so only whole values such as 0 or 1 are possible. With no
        // saved value it defaults to full volume.
        AudioListener.volume = PlayerPrefs.GetInt("soundVolume", 1);
        Invoke("startMoveLogo", 0.8f);
        Invoke("hideBg", 2.2f);
    }

    private void startMoveLogo()
    {
        moveLogo = true;
    }

    private void hideBg()
    {
        bg.gameObject.SetActive(false);
        moveLogo = false;
    }

    void Update()
    {
        if (moveLogo)
        {
            // Each frame covers a fixed fraction of the remaining distance. For example, with time
            // 5 and deltaTime 0.02 that fraction is 0.1, so the first frame moves y from 0 to
            // 52.5.
            temp_pos_y = Mathf.Lerp(temp_pos_y, next_pos_y, time * Time.deltaTime);
            temp_size = Mathf.Lerp(temp_size, next_size, time * Time.deltaTime);
            // The background fades at twice the rate of the logo motion.
            temp_bg = Mathf.Lerp(temp_bg, next_bg, 2 * time * Time.deltaTime);
            logo.localPosition = new Vector2(0, temp_pos_y);
            logo.sizeDelta = new Vector2(temp_size, temp_size);
            bg.alpha = temp_bg;
        }
    }
}
