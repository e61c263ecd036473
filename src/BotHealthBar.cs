/*
 * Shows a bot's health as two bars scaled on x that turn to match the camera's rotation. Start
 * fills in unset references from the parent bot, the main camera and a child renderer, and Update
 * refreshes the bars only while that renderer is visible.
 */
using UnityEngine;

public class BotHealthBar : MonoBehaviour
{

	public BotController Bot;
    public Transform CameraTransform;

    public Renderer BarRenderer;

    public Transform BarIndicatorTransform;
    public Transform BarBackTransform;

    public float Percent;

	void Start()
    {
        if (Bot == null)
        {
            Bot = GetComponentInParent<BotController>();
        }

        if (CameraTransform == null)
        {
            CameraTransform = Camera.main.transform;
        }

        if (BarRenderer == null)
        {
            BarRenderer = GetComponentInChildren<Renderer>();
        }
    }

	void Update()
    {
        if (BarRenderer.isVisible)
        {
            // HealthCurrent is a float, so 4 of 10 gives 0.4: the indicator is scaled to 0.4 and
            // the back to 0.6.
            Percent = Bot.HealthCurrent / Bot.HealthMax;
            BarIndicatorTransform.localScale = new Vector3(Percent, BarIndicatorTransform.localScale.y, BarIndicatorTransform.localScale.z);
            BarBackTransform.localScale = new Vector3(1 - Percent, BarBackTransform.localScale.y, BarBackTransform.localScale.z);
            transform.rotation = CameraTransform.rotation;
        }
    }

}
