/*
 * Plays a two-cut 3D printer sequence by switching Animation clips on a camera and two printer
 * objects, timed from when playback starts, then resets everything to default clips. Update runs
 * as a state machine driven by the public anim_start and anim_stop triggers and by private flags.
 * While cut 1 runs, door materials scroll their textures. While cut 2 runs, light intensity and
 * effect alphas are read from the local y positions of control transforms. A stop, whether set by
 * hand or by the timer, waits fade_time seconds before the reset.
 */
using UnityEngine;

public class anm_ctr : MonoBehaviour
{
    /// <summary>
    /// One-shot triggers, settable from the Inspector or other scripts; Update clears each one in
    /// the frame it acts on it.
    /// </summary>
    public bool anim_start;
    public bool anim_stop;

    private bool anim_initialize;
    private bool anim_play;

    private bool c02_start;
    private bool c01_on_play;
    private bool c02_on_play;
    private bool play_end;
    /// <summary>
    /// Time.time when anim_start was taken; both cut boundaries are measured from it.
    /// </summary>
    private float time_ctr;
    /// <summary>
    /// Time.time when a stop was handled; the reset fires once fade_time seconds have passed after
    /// it.
    /// </summary>
    private float time_skip;

    public float fade_time = 1.0f;
    /// <summary>
    /// Cut 2 ends at cut01_time + cut02_time after the start, 8.5 s with these defaults.
    /// </summary>
    public float cut01_time = 2.5f;
    public float cut02_time = 6.0f;

    public Transform p_light_ctr;
    public Transform eff_ctr1;
    public Transform eff_ctr2;
    public Transform eff_ctr3;
    public Transform eff_ctr4;

    public GameObject cam_ctr;
    public Light p_light;

    public GameObject printer_A;
    public GameObject printer_B;

    public GameObject door_r01_eff;
    public GameObject door_r02_eff;
    public GameObject door_r03_eff;

    public GameObject door_l01_eff;
    public GameObject door_l02_eff;
    public GameObject door_l03_eff;

    public GameObject cylinder_top_eff;
    public GameObject cylinder_btm_eff;
    public GameObject laser_01_base_eff;
    public GameObject laser_02_base_eff;
    public GameObject laser_03_base_eff;
    public GameObject ctr_eff;
    public GameObject screen_flash_eff;

    public float door1_eff_speed = 0.3f;
    public float door2_eff_speed = 0.2f;
    public float door3_eff_speed = 0.3f;

    private Renderer door_r01_rend;
    private Renderer door_r02_rend;
    private Renderer door_r03_rend;

    private Renderer door_l01_rend;
    private Renderer door_l02_rend;
    private Renderer door_l03_rend;

    private Renderer cylinder_top_rend;
    private Renderer cylinder_btm_rend;
    private Renderer laser_01_base_rend;
    private Renderer laser_02_base_rend;
    private Renderer laser_03_base_rend;
    private Renderer ctr_eff_rend;
    private Renderer screen_flash_eff_rend;

    private float door1_offset;
    private float door2_offset;
    private float door3_offset;

    private Animation camera_anim;
    private Animation printerA_anim;
    private Animation printerB_anim;

    /// <summary>
    /// Caches the components used every frame, so every referenced object must be assigned and
    /// carry an Animation or a Renderer.
    /// </summary>
    void Start()
    {
        camera_anim = cam_ctr.GetComponent<Animation>();
        printerA_anim = printer_A.GetComponent<Animation>();
        printerB_anim = printer_B.GetComponent<Animation>();

        door_r01_rend = door_r01_eff.GetComponent<Renderer>();
        door_r02_rend = door_r02_eff.GetComponent<Renderer>();
        door_r03_rend = door_r03_eff.GetComponent<Renderer>();

        door_l01_rend = door_l01_eff.GetComponent<Renderer>();
        door_l02_rend = door_l02_eff.GetComponent<Renderer>();
        door_l03_rend = door_l03_eff.GetComponent<Renderer>();

        cylinder_top_rend = cylinder_top_eff.GetComponent<Renderer>();
        cylinder_btm_rend = cylinder_btm_eff.GetComponent<Renderer>();
        laser_01_base_rend = laser_01_base_eff.GetComponent<Renderer>();
        laser_02_base_rend = laser_02_base_eff.GetComponent<Renderer>();
        laser_03_base_rend = laser_03_base_eff.GetComponent<Renderer>();
        ctr_eff_rend = ctr_eff.GetComponent<Renderer>();
        screen_flash_eff_rend = screen_flash_eff.GetComponent<Renderer>();
    }

    void Update()
    {
        // When the timer sets anim_stop further down, it is only handled here on the next frame,
        // so the fade delay is counted from that frame.
        if (anim_stop) { time_skip = Time.time; play_end = true; anim_stop = false; }

        if (anim_start)
        {
            time_ctr = Time.time;
            camera_anim.Play("3d_printer_cam_c01");
            printerA_anim.Play("3d_printer_c01");

            anim_play = true;
            c01_on_play = true;
            anim_start = false;
        }
        if(anim_play)
        {
            if (c02_start)
            {
                // With the defaults, this passes once more than 8.5 s have gone by since the
                // start.
                if (Time.time - time_ctr > cut01_time + cut02_time)
                {
                    anim_stop = true;
                    // ★ c02のアニメを停止する
                    camera_anim.Stop("3d_printer_cam_c02");
                    printerB_anim.Stop("3d_printer_c02");

                    c01_on_play = false;
                    c02_on_play = false;
                    c02_start = false;
                    anim_play = false;
                }
            }
            else
            {
                // Runs each frame until cut01_time passes, then switches once. Setting c02_start
                // makes later frames take the branch above instead.
                if (Time.time - time_ctr > cut01_time)
                {
                    camera_anim.Play("3d_printer_cam_c02");
                    printerB_anim.Play("3d_printer_c02");
                    printerA_anim.Stop("3d_printer_c01");

                    c01_on_play = false;
                    c02_on_play = true;
                    c02_start = true;
                }
                else
                {
                    c01_on_play = true;
                }
            }
        }
        // Ends play after the fade delay. Setting anim_initialize makes the reset block below run
        // in this same frame.
        if(play_end && Time.time > time_skip + fade_time)
        {
            anim_initialize = true;
            play_end = false;
            anim_play = false;
        }

        if (c01_on_play)
        {
            // Offsets grow from absolute Time.time, not from the start of the cut. For example, at
            // Time.time = 10, door 1 gets 3.0 and door 2 gets 2.0 + 0.2 = 2.2. Left and right
            // doors share each value, so they scroll together.
            door1_offset = Time.time * door1_eff_speed;
            door2_offset = Time.time * door2_eff_speed;
            door3_offset = Time.time * door3_eff_speed;

            // Renderer.material gives each renderer its own material instance, so changing it
            // affects only that object.
            door_r01_rend.material.mainTextureOffset = new Vector2(0, door1_offset);
            door_r02_rend.material.mainTextureOffset = new Vector2(0, door2_offset + 0.2f);
            door_r03_rend.material.mainTextureOffset = new Vector2(0, door3_offset);

            door_l01_rend.material.mainTextureOffset = new Vector2(0, door1_offset);
            door_l02_rend.material.mainTextureOffset = new Vector2(0, door2_offset + 0.2f);
            door_l03_rend.material.mainTextureOffset = new Vector2(0, door3_offset);
        }
        if (c02_on_play)
        {
            // The control transform's local y drives the light. A y of 0.5 gives intensity 2.
            p_light.intensity = p_light_ctr.localPosition.y * 4.0f;

            // Only the alpha changes, at half the control's y. A y of 0.5 gives alpha 0.25. The
            // screen flash below uses y unscaled.
            cylinder_top_rend.material.color = new Color(0.5f, 0.5f, 0.5f, eff_ctr1.localPosition.y * 0.5f);
            cylinder_btm_rend.material.color = new Color(0.5f, 0.5f, 0.5f, eff_ctr1.localPosition.y * 0.5f);

            laser_01_base_rend.material.color = new Color(0.5f, 0.5f, 0.5f, eff_ctr2.localPosition.y * 0.5f);
            laser_02_base_rend.material.color = new Color(0.5f, 0.5f, 0.5f, eff_ctr2.localPosition.y * 0.5f);
            laser_03_base_rend.material.color = new Color(0.5f, 0.5f, 0.5f, eff_ctr2.localPosition.y * 0.5f);

            ctr_eff_rend.material.color = new Color(0.5f, 0.5f, 0.5f, eff_ctr3.localPosition.y * 0.5f);
            screen_flash_eff_rend.material.color = new Color(0.5f, 0.5f, 0.5f, eff_ctr4.localPosition.y);
        }
        // Clears the play flags, sets the light and all effect alphas to zero, and starts the
        // default clips. Door texture offsets are left where they stopped.
        if (anim_initialize == true)
        {
            anim_start = false;
            c01_on_play = false;
            c02_start = false;
            c02_on_play = false;

            p_light.intensity = 0;

            cylinder_top_rend.material.color = new Color(0.5f, 0.5f, 0.5f, 0);
            cylinder_btm_rend.material.color = new Color(0.5f, 0.5f, 0.5f, 0);

            laser_01_base_rend.material.color = new Color(0.5f, 0.5f, 0.5f, 0);
            laser_02_base_rend.material.color = new Color(0.5f, 0.5f, 0.5f, 0);
            laser_03_base_rend.material.color = new Color(0.5f, 0.5f, 0.5f, 0);

            ctr_eff_rend.material.color = new Color(0.5f, 0.5f, 0.5f, 0);
            screen_flash_eff_rend.material.color = new Color(0.5f, 0.5f, 0.5f, 0);

            camera_anim.Play("3d_printer_cam_def");
            printerA_anim.Play("3d_printer_c01_def");
            printerB_anim.Play("3d_printer_c02_def");

            play_end = false;
            anim_initialize = false;
        }
    }
}
