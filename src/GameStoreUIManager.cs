/*
 * Store pop-up that only inherits PopUpWindow's scaled show and hide animation.
 */
using UnityEngine;

public class GameStoreUIManager : PopUpWindow {

}
