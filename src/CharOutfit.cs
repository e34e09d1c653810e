/*
 * Sets up the player character's outfit each time it is enabled. It shows the equipped glove's
 * material, or the no-glove tab when none is equipped. If an FPS camera point is set, it fills
 * that point with the camera-control prefab and records its camera in GameData.
 */
using UnityEngine;

public class CharOutfit : MonoBehaviour {

	public static CharOutfit Instance;

	public Animator anim;
	public Renderer gloveRenderer;
	public DCTab gloveTab;

	public Transform fpsCamPoint;

	void Awake()
	{
		// The most recently awakened CharOutfit becomes the shared instance.
		Instance = this;	
	}

	/// <summary>
	/// Does nothing here; subclasses override it to apply their outfit before the glove is set.
	/// </summary>
	public virtual void UpdateOutfit()
	{
	}

	void OnEnable()
	{
		if (DataClass.Instance != null && StartFlag.isStart == true) {
			UpdateOutfit ();

			string gloveEquipped = DataClass.Instance.userData.GetEquippedItemOf (DCItemType.Glove);
			if (string.IsNullOrEmpty (gloveEquipped) == false) {
				gloveTab.TabSelect (1);
				// The glove material is loaded by the playableMatPath that ItemStatic lists for
				// the equipped glove's id.
				gloveRenderer.sharedMaterial = Resources.Load<Material> (ItemStatic.dict [gloveEquipped].playableMatPath);
			} else {
				gloveTab.TabSelect (0);
			}

			if (fpsCamPoint != null)
				AttachCamControl ();
		}
	}

	public void AttachCamControl()
	{
		GameData gameData = DataClass.Instance.gameData;
		Transform camControl = TransformExtension.FillObject (fpsCamPoint, AppData.Instance.camControlPrefab, false);

		Camera tempCam = camControl.GetComponentInChildren<Camera> ();
		if (tempCam != null)
			gameData.mainCam = tempCam;

		// The zoom component is added only in AirPistol mode and only once, while GameData has no
		// zoomCam yet.
		if (gameData.selectedGameMode == DCGameMode.AirPistol && gameData.zoomCam == null)
			gameData.zoomCam = tempCam.gameObject.AddComponent<CameraZoomAnim> ();
	}
}
