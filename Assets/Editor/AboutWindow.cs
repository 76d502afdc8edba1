/*
 * Subclasses AboutPlaymaker without adding members, so all behavior is inherited unchanged.
 */
using HutongGames.PlayMakerEditor;
using UnityEngine;

class AboutWindow : AboutPlaymaker
{

}
