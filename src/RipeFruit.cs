/*
 * Sets a SpriteRenderer's sprite from a numeric plant id. Awake turns the inspector array into a
 * dictionary keyed by SeedType. setFruitType maps the id to an enum value and looks up its sprite
 * there, so Awake has to run before setFruitType.
 */
using System.Collections.Generic;
using UnityEngine;

public class RipeFruit : MonoBehaviour
{
    public enum SeedType
    {
        LAND_BAI_CAI, LAND_FAN_QIE, LAND_NAN_GUA, LAND_LUO_BO, LAND_YU_MI, LAND_QIE_ZI, LAND_XI_GUA, LAND_PU_TAO, LAND_CAO_MEI
    }

    [System.Serializable]
    public struct RipeFruitSprite
    {
        public SeedType seedType;
        public Sprite fruitsprite;
    }

    public RipeFruitSprite[] Sprites;

    public Dictionary<SeedType, Sprite> ColorDic;

    public SeedType Spriteflower;

    public SpriteRenderer spriteCompent;

    private void Awake()
    {
        ColorDic = new Dictionary<SeedType, Sprite>();
        for (int i = 0; i < Sprites.Length; i++)
        {
            // When the array lists a type twice, the first entry is kept and later ones are
            // skipped.
            if (!ColorDic.ContainsKey(Sprites[i].seedType))
            {
                ColorDic.Add(Sprites[i].seedType, Sprites[i].fruitsprite);
            }
        }
    }

    public void setFruitType(int id)
    {
        SeedType platType = SeedType.LAND_BAI_CAI;
        // Ids 1 to 9 follow the enum's declared order, so 7 gives LAND_XI_GUA. 0, 10 or any other
        // id falls back to LAND_BAI_CAI.
        switch (id)
        {
            case 1:
                platType = SeedType.LAND_BAI_CAI;
                break;
            case 2:
                platType = SeedType.LAND_FAN_QIE;
                break;
            case 3:
                platType = SeedType.LAND_NAN_GUA;
                break;
            case 4:
                platType = SeedType.LAND_LUO_BO;
                break;
            case 5:
                platType = SeedType.LAND_YU_MI;
                break;
            case 6:
                platType = SeedType.LAND_QIE_ZI;
                break;
            case 7:
                platType = SeedType.LAND_XI_GUA;
                break;
            case 8:
                platType = SeedType.LAND_PU_TAO;
                break;
            case 9:
                platType = SeedType.LAND_CAO_MEI;
                break;
            default:
                platType = SeedType.LAND_BAI_CAI;
                break;
        }
        this.Spriteflower = platType;
        // Spriteflower is updated even when no sprite is registered for the type; in that case the
        // renderer keeps its current sprite.
        if (this.ColorDic.ContainsKey(platType))
        {
            this.spriteCompent.sprite = this.ColorDic[platType];
        }
    }
}
