/*
 * Global UI state code from UiGameState, starting at RUN.
 */
using UnityEngine;

public class UiGameInfo {

	public static int GAME_STATE = UiGameState.RUN;
}
