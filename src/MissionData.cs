[System.Serializable]
public class MissionData
{
    /// <summary>
    /// Values are explicit, so stored integers keep their meaning if members are reordered.
    /// </summary>
    public enum MissionType
    {
        Bullseye = 0,           // X점 맞추기
        SpecScore = 1,          // X점 만점에 도전
        TargetScore = 2,        // X점으로 PLAY 종료
        ContinueShot = 10,      // X발 연속 탄환라인
        PerfectDouble = 11,     // 탄환홀 1곳에 2발
        PerfectHit = 12,        // 탄환홀 오차범위 전부 채우기
    }

    public MissionType missionType;
    public int missionValue;
    public int missionValue2;


    public MissionData(MissionType type, int missionValue, int missionValue2 = 0)
    {
        this.missionType = type;
        this.missionValue = missionValue;
        this.missionValue2 = missionValue2;
    }

    public string GetMissionString()
    {
        // SpecScore formats with missionValue2 and every other type with missionValue; the key is
        // "mission" plus the enum name, e.g. "missionBullseye".
        if(this.missionType == MissionType.SpecScore)
        {
            return string.Format(Localization.Get("mission" + this.missionType.ToString()), this.missionValue2);
        }
        else
        {
            return string.Format(Localization.Get("mission" + this.missionType.ToString()), this.missionValue);
        }
    }
}
