/*
 * Empty singleton manager; it has only the inherited instance and helpers.
 */
using UnityEngine;

public class STUserCharacterSkinManager : STModelManager<STUserCharacterSkinManager>
{
}
