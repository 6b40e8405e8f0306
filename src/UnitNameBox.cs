/*
 * A HUD component that moves itself onto its target's screen position each LateUpdate. It shows a
 * coloured popup label for a set number of seconds and shows a slider while a catch is under way.
 * Bind readies it for a new target with both parts hidden, and the pool reuses boxes whose Target
 * is null.
 */
using UnityEngine;

/// <summary>
/// 单位头顶的HUD框：跟着目标走，飘字，被捕进度条
/// </summary>
public class UnitNameBox : MonoBehaviour
{
    public UILabel LabelPopup;
    public UISlider SliderCatch;
    public Transform Target;

    private float mPopupTime;

    public void Bind(Transform target)
    {
        Target = target;
        mPopupTime = 0f;
        if (LabelPopup != null)
            NGUITools.SetActive(LabelPopup.gameObject, false);
        if (SliderCatch != null)
            NGUITools.SetActive(SliderCatch.gameObject, false);
    }

    private void LateUpdate()
    {
        if (Target != null)
        {
            // HUD是2D界面，单位是像素：放在目标的屏幕坐标上
            Camera camera = Camera.main;
            // Without a main camera, the world position is used as it is.
            Vector3 pos = camera != null ? camera.WorldToScreenPoint(Target.position) : Target.position;
            transform.position = new Vector3(pos.x, pos.y, 0f);
        }

        if (mPopupTime > 0f)
        {
            mPopupTime -= Time.deltaTime;
            if (mPopupTime <= 0f && LabelPopup != null)
                NGUITools.SetActive(LabelPopup.gameObject, false);
        }
    }

    public void OnInfoPopup(string text, Color color, float seconds)
    {
        if (LabelPopup == null)
            return;

        // Each colour channel is rounded to 0 to 255 and written as NGUI's colour tag, so red (1,
        // 0, 0) gives [FF0000]text[-].
        LabelPopup.text = string.Format("[{0:X2}{1:X2}{2:X2}]{3}[-]",
            (int)(color.r * 255f + 0.5f), (int)(color.g * 255f + 0.5f), (int)(color.b * 255f + 0.5f), text);
        NGUITools.SetActive(LabelPopup.gameObject, true);
        // Zero or negative seconds leave the label showing, since LateUpdate only counts down a
        // positive time.
        mPopupTime = seconds;
    }

    /// <summary>被捕进度：满了(没在被捕)就隐藏</summary>
    public void SetCatch(float remaining, float total)
    {
        if (SliderCatch == null)
            return;

        // For example, 3 remaining of 5 shows 0.6; the slider hides once remaining reaches total.
        SliderCatch.value = remaining / total;
        NGUITools.SetActive(SliderCatch.gameObject, remaining < total);
    }
}
