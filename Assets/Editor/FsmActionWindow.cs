/*
 * Subclasses ActionSelector without adding members, so all behavior is inherited unchanged.
 */
using HutongGames.PlayMakerEditor;

class FsmActionWindow : ActionSelector
{

}
