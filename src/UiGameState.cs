/*
 * Integer UI state codes; RUN (0) is the initial value of UiGameInfo.GAME_STATE.
 */
using UnityEngine;

public class UiGameState {
	/**<p>运行状态</p>*/
	public const int RUN = 0;
	/**<p>弹窗状态</p>*/
	public const int WINDOW = 1;
	public const int ACC_REG = 2;
	public const int CHALLENGE = 3;
	public const int RANKING = 4;
	public const int CONNECT = 5;
}
