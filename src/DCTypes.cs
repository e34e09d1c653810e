/// <summary>
/// Declares shared callback delegates taking zero, one or two arguments, plus the enums the game
/// uses for modes, messages, object types, inputs, items, costs and flag codes; members without an
/// explicit value count up by one from the member before them.
/// </summary>
public delegate void CallBack();
public delegate void CallBack<T>(T arg1);
public delegate void CallBack<T, K>(T arg1, K arg2);

public enum DCGameMode {AirGun, ShotGun, AirPistol}

public enum DCRunMode {Static, Dynamic}

public enum DCGameStyle {AirGun, ShotGun, Bonus, AirPistol}

/// <summary>
/// Explicit values open numbered blocks. For example, objectShow is 5, so objectHide, msgSet and
/// locationSet become 6, 7 and 8, and setColor follows interact as 11. oppPlayStart is set to 103,
/// the value it would have had anyway.
/// </summary>
public enum DCMsgType {DCDefault, loadingPop, loadingOut, loadingObject, objectShow = 5, objectHide, msgSet, locationSet, interact = 10, setColor, 
	googlePlayMustConnect = 20, gameCenterMustConnect, ActionStart = 100, ActionImpact, ActionEnd, oppPlayStart = 103, oppPlayEnd, oppPlaySetEnd}

public enum DCObjectType {DCDefault, loading, netTransferWaiting = 10, titleMenu = 20, optionMenu, screenBoundary, bulletBuilder, timer, charGauge, 
	result, charInfo, map, mainBG = 100, player = 110}

public enum DCPlayerType {DCDefault, player1, player2, player3, player4}

public enum DCControlType {ScreenDrag, ScreenTilt}

public enum DCPlayableCondition {ready, play, pause, stop}

/// <summary>
/// Inputs come in blocks of ten: plain 10–16, _down 20–26, _release 30–36. The same key keeps the
/// same offset in each block, so up_down minus up is 10. start is 50 and start_down is 51.
/// </summary>
public enum DCInputType {DCDefault, up = 10, down, left, right, turnLeft, turnRight, fire, up_down = 20, down_down, left_down, right_down, 
	turnLeft_down, turnRight_down, fire_down, up_release = 30, down_release, left_release, right_release, turnLeft_release, turnRight_release, fire_release,
	start = 50, start_down}

public enum DCItemType {Airgun, Shotgun, Airpistol, Scope = 10, Bullet, Goggle, Glove = 20, License = 30}

public enum DCFileVersionControlType {DCDefault, noControl, overwrite, append, update}

/// <summary>
/// free is 200 and notAvailable is 201, which keeps them apart from the currency values 0 and 1.
/// </summary>
public enum DCCostType {bucks, coin, free = 200, notAvailable}

/// <summary>
/// Values follow declaration order from undefined = 0, so inserting a member changes every later
/// value.
/// </summary>
public enum FlagCodeEnum {undefined, alb, and, arm, aus, aut, aze, bel, ber, bih, blr, bol, bra, bul, 
	can, chi, chn, col, cro, cyp, cze, den, ecu, eri, esp, est, fin, fra, gbr, geo, ger, gha, 
	gre, hkg, hun, ina, ind, iri, irl, isl, isr, ita, jam, jpn, kaz, ken, kgz, kor, kos, lat, lbn, lie, ltu, 
	lux, mad, mar, mas, mde, mex, mgl, mkd, mlt, mne, mon, ned, ngr, nor, nzl, pak, phi, pol, por, pur, 
	rou, rsa, rus, sgp, slo, smr, srb, sui, svk, swe, tga, tha, tls, tog, tpe, tur, ukr, usa, uzb, vnm}	
