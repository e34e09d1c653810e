/*
 * Serializable profile of a player or opponent: id, display name, avatar, flag and equipped item
 * ids. It can be built empty, from supplied fields with a comma-separated item list, or as a
 * randomly generated bot. GetItemStaticOf looks up an equipped item of a given type through
 * ItemStatic.dict.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CharacterData
{
    public string id;
    public bool isBot = false;

    /// <summary>
    /// Set for advanced opponents; such bots get a fixed name and avatar key instead of random
    /// ones.
    /// </summary>
    public bool isAIBot = false; // 어드밴스 상대인가?

    public string name;
    // 사진 경로... --> avatar url
    public string avatarURL;

    // 장비 아이템...
    public List<string> equippedItemList;
    /// <summary>
    /// Left as "undefined" unless a constructor sets it.
    /// </summary>
    public string flagCode = "undefined";

    private string[] firstName = { "蔬菜", "公寓", "磁带盒", "雨伞", "董事会", "明亮", "明天", "夏天", "飞机", "心脏", "徘徊", "乐观", "自命不凡", "不可能", "樱桃", "呜咽", "弗朗西斯科", "铬", "乔利", "对立", "不间断", "三趾", "紧张", "异想天开", "引人入胜", "波泽", "青铜色", "刺痛", "迷人", "非同寻常", "打开", "吓人", "粗暴", "牛粪", "辅助", "纳克莱德" };
    private string[] lastName = { "假期", "冒烟", "石头", "玫瑰", "手套", "夜", "彩虹", "筷子", "鸭子", "面包", "玉米球", "艺术家", "法师", "恩尼格玛", "骑士", "甲虫", "骑士", "传奇", "主人", "幽灵", "玩家", "破坏者", "蜈蚣", "巫师", "小丑", "美杜莎", "多杰", "母牛", "硬币", "书呆子", "鱼", "尼姆罗德", "巨嘴鸟", "僵尸", "天蝎座" };
    // 랜덤으로 선택할 Icon 경로들...
    private string[] iconURL = { "http://lh3.googleusercontent.com/dMI6qLoLXh9OD8heJly23vdqRJ25sToSfT04-j5LsxJUz2fSIDjiwlt-j07NVSB5uqs=s96-ns",
		"http://lh3.googleusercontent.com/4xKyR2m7cv2i3eMq-4B8tZpud0785b5jyHmQE7zLYE84ifQsAwWLyb6BWD_0OaA0Kow=s96-ns",
		"http://lh3.googleusercontent.com/5sKNBO62RREO3T5ZMc0JuP0EVj7eL24X_LMaQgMznTj6NEG2fvKm8eSE-i-bq2cHqyM=s96-ns",
		"http://lh3.googleusercontent.com/tQh13vhR8Ll6dFcjCzc_hsniMR9z9ez5e3RM2uEriqbn0WdXl65zbi28g5zXhVD5RsJU=s96-ns",
		"http://lh3.googleusercontent.com/natAaTJqH8o8n952ui0MAyA6SfZCN5izU4l9iLvC7pvaE6ysFmDepyq7RP7OyPm8Fnk=s96-ns",
		"http://lh3.googleusercontent.com/xFIMthae1b7I5wcxWI6_8JQvBivrZqm038xazvQ3y9KN_crHQ69FkaufBpwB88lN3JL6Tg=s96-ns",
		"http://lh3.googleusercontent.com/XGMGc4QzvOYO06MXEh2VhtLMWSN3tCgjHmJw3hAokHawdxMfjzghnUIbp0Feq4YPsy7m=s96-ns",
		"http://lh3.googleusercontent.com/63DeYxR8bq_gycRthNjXINo3viD3hvcTxVRTADk3itX7-tNsX1Zicw_nJ24y5ZiBr5A=s96-ns",
		"http://lh3.googleusercontent.com/nKDUvCrPnYqQrN2EfKrGNOjxpQD0SVWtdaLGSNhH9iqQu02X-PT16NRq-jXqXOxdgNfjCw=s96-ns",
		"http://lh3.googleusercontent.com/Xxy9_NiWFu_ww6Fy4fFrmc3CzJDUrgeOOZQpEVE2S2uOeMHhoWLOD5t0-SLocnm--Mvo=s96-ns",
		"http://lh3.googleusercontent.com/3NjXZV4b4ls0is6MQKk4Bokpofws1PhFCWQrlk_HJGR8SMg1T3JF1-Sro-BvE5Qz09QtpQ=s96-ns" };

    /// <summary>
    /// Default equipment, one id for each of the six slots, used when a supplied list is malformed.
    /// </summary>
    private string[] equipData = { "aGun01", "sGun01", "scope01", "glove01", "bullet01", "license01" };

    public CharacterData()
    {
        equippedItemList = new List<string>();
    }

    public CharacterData(string id, string name, string avatarURL, string flagCode, string list)
    {
        this.isBot = false;
        this.isAIBot = false;
        this.id = id;
        this.name = name;
        this.avatarURL = avatarURL;
        this.flagCode = flagCode;
        // The parsed ids are copied into a new list, so later changes to the list do not touch the
        // source array.
        this.equippedItemList = new List<string>(GetStrngToArray(list));
    }

    public CharacterData(bool isBot, bool isAIBot = false)
    {
        this.isBot = isBot;
        this.isAIBot = isAIBot;

        // Random.Range with integers excludes the upper bound, so ids run from Guest_1111111 to
        // Guest_9999998.
        id = "Guest_" + UnityEngine.Random.Range(1111111, 9999999);
        // Regular bots get a random first part, a random second part and a number from 100 to
        // 999998 joined together.
        name = isAIBot ? "艾伯特" : (firstName[UnityEngine.Random.Range(0, firstName.Length)] + lastName[UnityEngine.Random.Range(0, lastName.Length)] + UnityEngine.Random.Range(100, 999999));
        avatarURL = isAIBot ? "sample-icon2" : (iconURL[UnityEngine.Random.Range(0, iconURL.Length)]);
        // Picks flag values 1 to 91 of FlagCodeEnum and stores the name ToString gives.
        flagCode = ((FlagCodeEnum)UnityEngine.Random.Range(1, 92)).ToString();
        equippedItemList = new List<string>(GetStringToBotArray());

        // The AI bot's avatar key is saved to the game service only if that profile icon is not
        // already there.
        if (isAIBot && !GameServiceManager.Instance.IsProfileIcon(avatarURL))
            GameServiceManager.Instance.SaveProfileIcon(avatarURL);
    }

    private string[] GetStrngToArray(string list)
    {
        string[] data = list.Split(',');

        // Anything other than exactly six comma-separated entries falls back to the defaults; for
        // example, "a,b" gives the six default ids.
        if (data.Length != 6)
        {
            return equipData;
        }

        return data;
    }

    private string[] GetStringToBotArray()
    {
        // Ranges exclude their maximum, so a bot gets aGun01–04, sGun01–04, scope01–07,
        // glove01–05, bullet01–04 and license01–04.
        string botlist = string.Format("aGun0{0},sGun0{1},scope0{2},glove0{3},bullet0{4},license0{5}",UnityEngine.Random.Range(1,5), UnityEngine.Random.Range(1, 5), UnityEngine.Random.Range(1, 8), UnityEngine.Random.Range(1, 6), UnityEngine.Random.Range(1, 5), UnityEngine.Random.Range(1, 5));
        return botlist.Split(',');
    }

    /// <summary>
    /// Returns the first equipped item whose static data has the requested type, or null when the
    /// list is null or nothing matches.
    /// </summary>
    public ItemStatic GetItemStaticOf(DCItemType itemType)
    {
        if (this.equippedItemList == null)
            return null;

        for (int i = 0; i < this.equippedItemList.Count; i++)
        {
            if (ItemStatic.dict[equippedItemList[i]].itemType == itemType)
            {
                return ItemStatic.dict[equippedItemList[i]];
            }
        }

        return null;
    }
}
