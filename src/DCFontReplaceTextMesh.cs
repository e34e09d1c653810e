/*
 * Switches a TextMesh's font for the current language when the object is enabled, using the same
 * opt-then-AppData order as the UI version. Only the font and its renderer material change; size
 * and spacing stay as they are.
 */
using UnityEngine;

public class DCFontReplaceTextMesh : MonoBehaviour
{
	public string defaultLanCode = "english";
	public LocalData[] opt;
	
	private Font defaultFont;
	private float defaultSize;
	private float defaultLineSpace;
	private TextMesh lbl;

	void Awake()
	{
		lbl = gameObject.GetComponent<TextMesh>();
		if(lbl != null)
			defaultFont = lbl.font;
	}
	
	void OnEnable()
	{
		OnLocalize();
	}
	
	private LocalData GetOpt(string localCode)
	{
		if(opt == null)
			return null;

		for(int i = 0; i < opt.Length; i++)
		{
			if(opt[i].localCode == localCode)
			{
				return opt[i];
			}
		}

		return null;
	}

	void OnLocalize()
	{
		if(lbl == null)
			return;
		
		if(Localization.language == defaultLanCode)
		{
			if(defaultFont != null)
			{
				lbl.font = defaultFont;
				// A TextMesh draws with the MeshRenderer's material, so the font's material must
				// change together with the font.
				GetComponent<MeshRenderer>().sharedMaterial = defaultFont.material;
			}
		}
		else
		{
			AppData app = AppData.Instance;
			
			if(app == null)
				app = FindObjectOfType(typeof(AppData)) as AppData;
			
			if(app != null)
			{
				LocalData data = null;
				LocalData myOption = null;
				
				if(opt != null && opt.Length > 0)
				{
					myOption = GetOpt(Localization.language);
				}

				data = app.GetLocalData(Localization.language);
				
				if(data != null || myOption != null)
				{
					lbl.font = (myOption == null || myOption.font == null) ? (data != null ? data.font : defaultFont) : myOption.font;
					GetComponent<MeshRenderer>().sharedMaterial = lbl.font.material;
				}
			}
		}
	}
}
