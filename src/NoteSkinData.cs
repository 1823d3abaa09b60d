/*
 * Holds a lookup table of note skin descriptions, keyed by the names of the
 * DataManager.NoteSkinType values. The static constructor builds one SkinData per skin, with its
 * name, whether it supports a colour scheme and a hold effect, its folder path and the resource
 * paths of its normal, colour scheme and hold effect sprites. Each sprite path is the skin folder
 * path joined to a sprite name. The table is filled once, the first time NoteSkinData is used.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ノートのスキンのデータ(新しいスキンを作成する場合は4.ノートスキンの作成を参照)
/// </summary>
public static class NoteSkinData
{
    //ノートの名前と、ノートに必要なデータを持っている構造体を紐付けした辞書
    public static Dictionary<string, SkinData> s_skinDic;

    //コンストラクタ
    static NoteSkinData() {
        //通常スキンのデータを作成
        SkinData defaultSkin = new SkinData(ResourceNameConstants.NAME_SKIN_DEFAULT, true, true, ResourceNameConstants.PATH_SKIN_DEFAULT,
            ResourceNameConstants.PATH_SKIN_DEFAULT + ResourceNameConstants.NAME_SKIN_DEFAULT_NORMALSPRITE,
            ResourceNameConstants.PATH_SKIN_DEFAULT + ResourceNameConstants.NAME_SKIN_DEFAULT_COLORSCHEMESPRITE,
            ResourceNameConstants.PATH_SKIN_DEFAULT + ResourceNameConstants.NAME_SKIN_DEFAULT_HOLDEFFECTSPRITE);

        //ThinFlareスキンのデータを作成
        SkinData thinFlareSkin = new SkinData(ResourceNameConstants.NAME_SKIN_THINFLARE,true,true,ResourceNameConstants.PATH_SKIN_THINFLARE,
            ResourceNameConstants.PATH_SKIN_THINFLARE + ResourceNameConstants.NAME_SKIN_THINFLARE_NORMALSPRITE,
            ResourceNameConstants.PATH_SKIN_THINFLARE + ResourceNameConstants.NAME_SKIN_THINFLARE_COLORSCHEMESPRITE,
            ResourceNameConstants.PATH_SKIN_DEFAULT + ResourceNameConstants.NAME_SKIN_DEFAULT_HOLDEFFECTSPRITE);

        //Squareスキンのデータを作成
        SkinData squareSkin = new SkinData(ResourceNameConstants.NAME_SKIN_SQUARE, true, true, ResourceNameConstants.PATH_SKIN_SQUARE,
            ResourceNameConstants.PATH_SKIN_SQUARE + ResourceNameConstants.NAME_SKIN_SQUARE_NORMALSPRITE,
            ResourceNameConstants.PATH_SKIN_SQUARE + ResourceNameConstants.NAME_SKIN_SQUARE_COLORSCHEMESPRITE,
            ResourceNameConstants.PATH_SKIN_SQUARE + ResourceNameConstants.NAME_SKIN_SQUARE_HOLDEFFECTSPRITE);

        // All three entries set both hasColorScheme and hasHoldEffect to true.
        s_skinDic = new Dictionary<string, SkinData>();

        // Keys come from the enum's ToString, so a lookup must use the same enum names. Adding the
        // same key twice would make Dictionary.Add throw.
        s_skinDic.Add(DataManager.NoteSkinType.DEFAULT.ToString(), defaultSkin);
        s_skinDic.Add(DataManager.NoteSkinType.THINFLARE.ToString(), thinFlareSkin);
        s_skinDic.Add(DataManager.NoteSkinType.SQUARE.ToString(), squareSkin);
    }

    //スキンのデータ
    public struct SkinData
    {
        //プロパティ
        public string skinName;
        /// <summary>
        /// hasHoldEffect is the per-skin switch that, together with the player setting, decides
        /// whether hold arrows are created.
        /// </summary>
        public bool hasColorScheme;
        public bool hasHoldEffect;
        public string folderPath;
        public string normalNoteSpritePath;
        public string colorSchemeSpritePath;
        public string holdNoteEffectSpritePath;

        //コンストラクタ
        public SkinData(string skinName, bool hasColorScheme, bool hasHoldEffect, string folderPath,
            string normalNoteSpritePath, string colorSchemeSpritePath, string holdNoteEffectSpritePath)
        {
            this.skinName = skinName;
            this.hasColorScheme = hasColorScheme;
            this.hasHoldEffect = hasHoldEffect;
            this.folderPath = folderPath;
            this.normalNoteSpritePath = normalNoteSpritePath;
            this.colorSchemeSpritePath = colorSchemeSpritePath;
            this.holdNoteEffectSpritePath = holdNoteEffectSpritePath;
        }
    }
}
