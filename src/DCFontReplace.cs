/*
 * Sets the font, line spacing and size of the attached UI Text for the current
 * Localization.language, whenever the object is enabled. For defaultLanCode it restores the values
 * recorded in Awake. For other languages it takes this component's opt entry first, then AppData's
 * LocalData, with each setting falling back on its own.
 */
using UnityEngine;

using UnityEngine.UI;

public class DCFontReplace : MonoBehaviour
{
	public string defaultLanCode = "chinese";
	public LocalData[] opt;
	
	private Font defaultFont;
	private float defaultSize;
	private float defaultLineSpace;
	private Text lbl;
	
	void Awake()
	{
		lbl = gameObject.GetComponent<Text>();
		
		if(lbl == null)
			return;
		defaultFont = lbl.font;

		// With best fit on, the maximum size is the size that counts, so that is what gets
		// recorded and later scaled.
		if(lbl.resizeTextForBestFit)
			defaultSize = lbl.resizeTextMaxSize;
		else
			defaultSize = lbl.fontSize;
		
		defaultLineSpace = lbl.lineSpacing;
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
				lbl.lineSpacing = defaultLineSpace;

				if(lbl.resizeTextForBestFit)
					lbl.resizeTextMaxSize = Mathf.FloorToInt(defaultSize);
				else
					lbl.fontSize = Mathf.FloorToInt(defaultSize);
			}
		}
		else
		{
			AppData app = AppData.Instance;
			
			// Searches the scene when the AppData singleton is not set.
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
				
				// When neither source has the language, nothing changes, and the previous
				// language's settings stay on the label.
				if(data != null || myOption != null)
				{
					// Font order: opt font, then the app data font, then the recorded default.
					// Spacing and scale only count when they are above 0.
					lbl.font = (myOption == null || myOption.font == null) ? (data != null ? data.font : defaultFont) : myOption.font;
					lbl.lineSpacing = myOption != null && myOption.defaultLineSpacing > 0f ? myOption.defaultLineSpacing : data != null && data.defaultLineSpacing > 0f ? data.defaultLineSpacing : defaultLineSpace;
					
					if(lbl.resizeTextForBestFit)
						lbl.resizeTextMaxSize = Mathf.FloorToInt(defaultSize * (myOption != null && myOption.defaultFontScale > 0f ? myOption.defaultFontScale : (data != null && data.defaultFontScale > 0f ? data.defaultFontScale : 1)));
					else
						lbl.fontSize = Mathf.FloorToInt(defaultSize * (myOption != null && myOption.defaultFontScale > 0f ? myOption.defaultFontScale : (data != null && data.defaultFontScale > 0f ? data.defaultFontScale : 1)));				
				}
			}
		}
	}
}
