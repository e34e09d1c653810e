using UnityEngine;
using UnityEngine.UI;

// 조준 후 가시화용 경로점
public class TrackingAimPoint : MonoBehaviour
{
    public RectTransform anchor; // 참조 되는 Cam 뷰포트에서 가시화 앵커
    public GameObject[] gaugeObj; // 에어 기
    public GameObject[] aimImg; // UI의 growing range, SMR에 bounding animation

    private Transform gunTrans;

    public Camera cam; // 캐릭터 Cam
    public Transform target; // 메인 타킷
    public float depth; // 뷰포트에서 거리

    void Awake()
    {
        // Requires a child named "anchor" on the current character; Find yields null otherwise,
        // which ResetPosition tolerates.
        gunTrans = DataClass.Instance.gameData.current1stCharObj.transform.Find("anchor");

        // 조준점 객체 추가 필수
        DataClass.Instance.gameData.currentAimpoint1 = target;

        // UI growing range
        if (GunControl.Instance.gameStyle == DCGameStyle.Bonus || GunControl.Instance.gameStyle == DCGameStyle.AirPistol)
        {
            // Bonus and AirPistol use the second aim image; only AirPistol shows the gauges and
            // registers its ScopeAimTime.
            aimImg[0].SetActive(false);
            aimImg[1].SetActive(true);

            if (GunControl.Instance.gameStyle == DCGameStyle.AirPistol)
            {
                gaugeObj[0].SetActive(true);
                gaugeObj[1].SetActive(true);

                DataClass.Instance.gameData.scopeTime = gaugeObj[1].GetComponent<ScopeAimTime>();
            }
            else
            {
                gaugeObj[0].SetActive(false);
                gaugeObj[1].SetActive(false);
            }
        }
        else if (GunControl.Instance.gameStyle == DCGameStyle.ShotGun)
        {
            aimImg[0].SetActive(true);
            aimImg[1].SetActive(false);
            gaugeObj[0].SetActive(false);
            gaugeObj[1].SetActive(false);

            var rect = aimImg[0].GetComponent<RectTransform>();

            // Base 68 scaled up by the barrel option: an option of 0.5 gives 68 + 34 = 102 per
            // side.
            var size =
            68f +                                                                       // 기본 size
            68f * DataClass.Instance.userData.GetEquippedItemOptionOf(ItemOption.OptionType.barrelScale);   // 아이템 추가 비율
            rect.sizeDelta = new Vector2(size, size);
        }
    }

    void Update()
    {
        // Maps the reticle from the UI camera's viewport onto the main camera at distance depth,
        // so the 3D target sits behind it on screen.
        Vector3 viewportPoint = cam.WorldToViewportPoint(anchor.position);
        viewportPoint.z = depth;
        Vector3 worldPos = DataClass.Instance.gameData.mainCam.ViewportToWorldPoint(viewportPoint);

        target.position = worldPos;
        gunTrans.LookAt(target); // 타겟 주시
        // A fixed 2 degree pitch about local x, applied after LookAt each frame.
        gunTrans.transform.Rotate(2f, 0, 0); // 보정용
    }

    public void ResetPosition()
    {
        // Recentres the reticle and then repeats Update's mapping at once rather than waiting a
        // frame.
        anchor.anchoredPosition = Vector2.zero;

        Vector3 viewportPoint = cam.WorldToViewportPoint(anchor.position);
        viewportPoint.z = depth;
        Vector3 worldPos = DataClass.Instance.gameData.mainCam.ViewportToWorldPoint(viewportPoint);

        target.position = worldPos;
        if(gunTrans != null)
        {
            gunTrans.LookAt(target); // 타겟 주시
            gunTrans.transform.Rotate(2f, 0, 0); // 보정용
        }
    }
}
