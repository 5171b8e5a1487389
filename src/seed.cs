/*
 * Works the same way as RipeFruit's lookup, but for seed sprites. Awake builds a
 * SeedType-to-sprite dictionary from the inspector array. setSeedType maps a numeric id to a type
 * and applies its sprite, so Awake has to run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class seed : MonoBehaviour
{
    public enum SeedType
    {
        BAI_CAI, FAN_QIE, NAN_GUA, LUO_BO, YU_MI, QIE_ZI, XI_GUA, PU_TAO, CAO_MEI
    }

    [System.Serializable]
    public struct SeedSprite
    {
        public SeedType seedType;
        public Sprite seedsprite;
    }

    public SeedSprite[] Sprites;

    public Dictionary<SeedType, Sprite> ColorDic;

    public SeedType Spriteflower;

    public SpriteRenderer spriteCompent;

    private void Awake()
    {
        ColorDic = new Dictionary<SeedType, Sprite>();
        for (int i = 0; i < Sprites.Length; i++)
        {
            // Duplicate types keep the first sprite listed.
            if (!ColorDic.ContainsKey(Sprites[i].seedType))
            {
                ColorDic.Add(Sprites[i].seedType, Sprites[i].seedsprite);
            }
        }
    }

    public void setSeedType(int id)
    {
        SeedType platType = SeedType.BAI_CAI;
        // Ids 1 to 9 map to the enum in declared order, so 3 gives NAN_GUA. Anything else,
        // including 0 and negative ids, gives BAI_CAI.
        switch (id)
        {
            case 1:
                platType = SeedType.BAI_CAI;
                break;
            case 2:
                platType = SeedType.FAN_QIE;
                break;
            case 3:
                platType = SeedType.NAN_GUA;
                break;
            case 4:
                platType = SeedType.LUO_BO;
                break;
            case 5:
                platType = SeedType.YU_MI;
                break;
            case 6:
                platType = SeedType.QIE_ZI;
                break;
            case 7:
                platType = SeedType.XI_GUA;
                break;
            case 8:
                platType = SeedType.PU_TAO;
                break;
            case 9:
                platType = SeedType.CAO_MEI;
                break;
            default:
                platType = SeedType.BAI_CAI;
                break;
        }
        this.Spriteflower = platType;
        // When no sprite is registered for the type, Spriteflower still changes but the renderer
        // keeps its old sprite.
        if (this.ColorDic.ContainsKey(platType))
        {
            this.spriteCompent.sprite = this.ColorDic[platType];
        }
    }

}
