/*
 * Serves sprites by name from a single SpriteProvider instance, filled from preparedSprite in
 * Awake. Serializable wrappers load sprites from Resources by their asset path. A second provider
 * destroys its own GameObject and leaves the first as Instance. The wrappers turn an asset path
 * into a Resources path by removing the Assets/Resources/ prefix and the .png extension.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteProvider : MonoBehaviour {
	public static SpriteProvider Instance;
	private Dictionary<string, Sprite> spriteStock = new Dictionary<string, Sprite>();
    public Sprite[] preparedSprite;

	void Awake()
	{
		if(Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		
		Instance = this;
        PreparedSpriteToStock();
	}
	
	void OnEnable()
	{
		// The object deactivates itself once enabled. The lookups only use the dictionary already
		// filled in Awake, which runs before OnEnable.
		gameObject.SetActive(false);
	}

    void PreparedSpriteToStock()
    {
        foreach(Sprite spr in preparedSprite)
        {
            InsertSprite(spr);
        }
    }

    void InsertSprite(Sprite spr)
    {
        // Sprites are keyed by name, so a later sprite with the same name replaces the earlier
        // one.
        spriteStock[spr.name] = spr;
    }

	public Sprite GetSprite(string spriteName)
	{
        if(spriteStock.ContainsKey(spriteName))
        {
            return spriteStock[spriteName];
        }
        else
        {
            return null;
        }
	}

    public Sprite GetSpriteIgnorePath(string spriteName)
    {
        string resliced = null;
        // Only the part after the last slash is used, so "ui/icons/star" looks up "star". A name
        // without a slash is used as it is.
        int slicer = spriteName.LastIndexOf("/");
        if(slicer >= 0)
        {
            resliced = spriteName.Substring(slicer+1);
        }
        else
        {
            resliced = spriteName;
        }

        if (spriteStock.ContainsKey(resliced))
        {
            return spriteStock[resliced];
        }
        else
        {
            return null;
        }
    }
}
[System.Serializable]
public class SSprite
{
    public string spriteAssetPath;

    public SSprite(string assetPath)
    {
        this.spriteAssetPath = assetPath;
    }

    public string Path
    {
        get
        {
            // A null or empty asset path gives a null Path.
            if (string.IsNullOrEmpty(spriteAssetPath))
            {
                return null;
            }

            // For example, "Assets/Resources/UI/star.png" becomes "UI/star".
            return spriteAssetPath.Replace("Assets/Resources/", string.Empty).Replace(".png", string.Empty);
        }
    }

    public Sprite GetSprite()
    {
        return (Sprite)Resources.Load(Path, typeof(Sprite));
    }
}

[System.Serializable]
public class SSpritedName
{
    public string spriteAssetPath;
    /// <summary>
    /// spriteName takes no part in building Path or in loading.
    /// </summary>
    public string spriteName;

    public string Path
    {
        get
        {
            if (string.IsNullOrEmpty(spriteAssetPath))
            {
                return null;
            }

            return spriteAssetPath.Replace("Assets/Resources/", string.Empty).Replace(".png", string.Empty);
        }
    }

    public Sprite GetSprite()
    {
        return (Sprite)Resources.Load(Path, typeof(Sprite));
    }
}

[System.Serializable]
public class SSpritedNameVal
{
    public string spriteAssetPath;
    public string spriteName;
    public int val;
    public string Path
    {
        get
        {
            if (string.IsNullOrEmpty(spriteAssetPath))
            {
                return null;
            }

            return spriteAssetPath.Replace("Assets/Resources/", string.Empty).Replace(".png", string.Empty);
        }
    }

    public Sprite GetSprite()
    {
        return (Sprite)Resources.Load(Path, typeof(Sprite));
    }

    public SSpritedName GetSSpritedName()
    {
        // Copies only the path and the name; val is dropped.
        return new SSpritedName() { spriteAssetPath = this.spriteAssetPath, spriteName = spriteName };
    }
}
