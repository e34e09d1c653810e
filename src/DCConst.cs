using UnityEngine;

/// <summary>
/// Defines the const.
/// </summary>
public class DCConst
{
    public const string resourceFileDataPath = "data/";

    //DataClass

    //.bytes encrypt key
    public const string encryptKey1 = "KEY1HERE";
    public const string encryptKey2 = "KEY2HERE";

    //data file rule
    public const string fileExtString = ".bytes";

    //상단바 및 우편함에 표시하기 위한 알림 유지 시간
    public const int resourceLifeCount = 2;

    //Data file Version
    public const int dataVer = 0;

    //출석 시스템 관련
    public const int maxAttendance = 7;

    //평점 요청창 노출 시간
    public const float ratePopTime = 300f;

    //사운드 중복 재생시 간격
    public const float soundDisableTime = 0.5f;

    //로딩화면 보여주는 시간
    public const float loadingTime = 0.5f;

    //에어건 기본 사격 시간
    public const float defaultAirgunTime = 5f;

    /// <summary>
    /// Constants without comments are used by unshown code; change them only together with their
    /// callers.
    /// </summary>
    public const float defaultAirPistolView = 3.5f;

    //Device Email info
    public const string email = "-";

    //Device Email Subject
    public const string emailSubject = "-";

    //Device Email Body
    public const string emailBody = "contents : ";

    /// <summary>
    /// rewardTime has no unit stated here; check its callers before changing it.
    /// </summary>
    public const int rewardTime = 3;

    //review url
    public const string reviewURL = "https://play.google.com/store/apps/details?id=kr.co.lanvomex.shootingchamp";

    /// <summary>
    /// vsBattleIntervalSec is given in seconds, while the interval constants ending in Min are
    /// given in minutes.
    /// </summary>
    public const float vsBattleIntervalSec = 7f;

    //에어라이플 명중시 사이즈
    public const float airTargetSize = 1.5f;

    //랜덤배틀 간격 minute
    public const int randomBattleIntervalMin = 10;

    public const int freeAdBucksIntervalMin = 2;
    public const int freeAdBucksReward = 5;

    /// <summary>
    /// interstitialInterval is a count, not a time.
    /// </summary>
    public const int interstitialInterval = 3;

    //무조건 100점 주는 슛대
    public const float airRiflePerfectShot = 10.5f;

    //시즌 내에서 하루에 진행할 수 있는 게임 수
    public const int matchSize = 10;

    //자격전에서 통과할 경우 보상되는 총알 수
    public const int rewardForQualifyPass = 50;

    //FinalStage 최대 클리어 가능 별 수
    public const int finalStageLimitStar = 10;

    //BonusGame 기본 목숨 수
    public const int bonusGameDefaultHeart = 3;
    public const float bonusFullTime = 30;

    //시즌에서 플레이 할 수 있는 최대 스테이지
    public const int maxStageInSeason = 100;

    //출석 보상 물총알 수
    public const int attendanceGiftBucks = 10;

    //광고제거 아이템 기본 사용 횟수
    public const int itemAdFreeUseCount = 1;
}
