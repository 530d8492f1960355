using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasScaler))]
public class DynamicCanvasScaler : MonoBehaviour
{
    /// <summary>
    /// 다이나믹 스케일 주요 개입 판타 메인 캔버스의 CnavsScaler는 다이나믹 스케일 NO, 서브 캔버스의 경우 버튼의 터치영역 계산을 위해 true
    /// </summary>
    [SerializeField] bool isDynamicScale = true;

    CanvasScaler scaler;
    RectTransform RT;

    void Awake()
    {
        scaler = GetComponent<CanvasScaler>();
        RT = GetComponent<RectTransform>();
    }

    void Start()
    {
        // Must be set before SetResolution below, which derives the reference aspect ratio from
        // it.
        scaler.referenceResolution = UIManager.Instance.referenceResolution;

        if (isDynamicScale)
        {
            UIManager.Instance.eventOrientation += SetResolution;
            // Apply once now, since subscribing alone changes nothing until the orientation event
            // fires.
            SetResolution(UIManager.Instance.CurrentOrientationLandscapeOrPortrait);
        }
    }

    void OnDestroy()
    {
        if (isDynamicScale)
        {
            UIManager.Instance.eventOrientation -= SetResolution;
        }
    }

    /// <summary>
    /// 가로 비율과 세로 비율을 체크하여 캔버스 스케일러를 셋팅한다.
    /// </summary>
    void SetResolution(ScreenOrientation orientation)
    {
        float tmpReferenceResolution = scaler.referenceResolution.x / scaler.referenceResolution.y;
        float tmpScreenAspect = Screen.width / (float)Screen.height;

        // A screen wider than the reference matches height (1), otherwise width (0). E.g. a
        // 1080x1920 reference is 0.5625, and a 1170x2532 screen is about 0.462, so width is
        // matched.
        if (tmpScreenAspect > tmpReferenceResolution)
        {
            scaler.matchWidthOrHeight = 1;
        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }
    }

    /// <summary>
    /// 스크린 포즈를 캔버스 포즈로 변환 해준다.
    /// </summary>
    public Vector2 ScreenToCansvasPos(Vector2 screenPos)
    {
        // The result is measured from the canvas rect's bottom-left corner. E.g. (540,960) on a
        // 1080x1920 screen with a 720x1280 rect gives (360,640).
        Vector2 normalizeScreenPos = new Vector2(screenPos.x / Screen.width, screenPos.y / Screen.height);

        return new Vector2(RT.rect.width, RT.rect.height) * normalizeScreenPos;
    }

    /// <summary>
    /// 뷰포트 포지션으로 변환해준다.
    /// </summary>
    public Vector2 ViewPortToCansvasPos(Vector2 viewportPos)
    {
        return new Vector2(RT.rect.width, RT.rect.height) * viewportPos;
    }
}
