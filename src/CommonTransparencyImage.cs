/*
 * An empty Graphic subclass that inherits everything from Graphic and defines no members of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonTransparencyImage : Graphic {
}
