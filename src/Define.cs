/*
 * Static balance tables: player upgrade stats, enemy stats and wave lists, plus the constants used
 * to index them. Cung reads PlayerSkill by player type, upgrade level and column. ControlSkill
 * reads its price column and uses the skill constants to lay out level bands and icon sprites.
 * Enemy reads DataEnemy by level, and its own constants name that table's columns.
 */
using UnityEngine;

public class Define
{
    /// <summary>
    /// The size of each icon block in ControlSkill: a child's sprite index is type*4 + k.
    /// </summary>
    public static readonly int _numberSkill = 4;
    public static readonly int _MaxtypelEachSkill = 4;
    /// <summary>
    /// The number of levels per button band in ControlSkill, whose thresholds k*4-1 fall at 3, 7,
    /// 11 and 15.
    /// </summary>
    public static readonly int _MaxlevelEachTyleSkill = 4;
    public static readonly int _PerSpec = 60;
    /// <summary>
    /// Column index of the upgrade price in a PlayerSkill row; ControlSkill reads it before raising
    /// the level.
    /// </summary>
    public static readonly int _Cost = 9;
    /// <summary>
    /// Column index 8 in a PlayerSkill row; every row shown holds 0 in that column.
    /// </summary>
    public static readonly int _Efect = 8;
    /// <summary>
    /// Column index 7, the same slot that Cung reads as _ANIMSKILL.
    /// </summary>
    public static readonly int _AnimSkill = 7;
    /// <summary>
    /// Indexed [player type 0-3][upgrade level 0-15][column]. Columns 0-7 match Cung's constants:
    /// damage, attack speed in tenths, range (squared on use), health, armor, _COST (70 in every
    /// row), _MOVESKILL and _ANIMSKILL. Column 8 is _Efect and column 9 is the price. Sixteen rows
    /// per type equals _numberSkill × _MaxlevelEachTyleSkill, which lets ControlSkill's top band
    /// reach level 15. For example, type 1 at level 0 gives Cung damage 1, an attack interval of
    /// 3.0, range 64 and health 100. Buying that level costs 200 gold.
    /// </summary>
    public static readonly int[][][] PlayerSkill =
{
         new int[][]{
                new int[] {4 ,    20,     8,    150,     0,  70,       0, 0       , 0, 200}, //level 0 - type 0  fire
                new int[] {6 ,    20,     8,    150,     0,  70,       0, 0       , 0, 300}, //level 1 - type 0
                new int[] {8 ,    20,     8,    150,     0,  70,       0, 0       , 0, 400}, //level 2 - type 0
                new int[] {10 ,   20,     8,    150,     0,  70,       0, 0       , 0, 500}, //level 3 - type 0
                new int[] {20,    15,     8,    150,     0,  70,       0, 1       , 0, 500}, //level 0 - type 1  freeze
                new int[] {30,    15,     8,    150,     0,  70,       0, 1       , 0, 500}, //level 1 - type 1
                new int[] {40,    15,     8,    150,     0,  70,       0, 1       , 0, 500}, //level 2 - type 1
                new int[] {50,    15,     8,    150,     0,  70,       0, 1       , 0, 1500}, //level 3 - type 1
                new int[] {80,    10,     8,    150,     0,  70,       0, 2       , 0, 1500}, //level 0 - type 2 huts
                new int[] {100,   10,     8,    150,     0,  70,       0, 3       , 0, 1500}, //level 1 - type 2
                new int[] {120,   10,     8,    150,     0,  70,       0, 4       , 0, 1500}, //level 2 - type 2
                new int[] {140,   10,     8,    150,     0,  70,       0, 5       , 0, 2000}, //level 3 - type 2
                new int[] {200,   5,     8,    150,     0,  70,       1, 6       , 0, 2000}, //level 0 - type 3 
                new int[] {300,   5,     8,    150,     0,  70,       1, 6       , 0, 2000}, //level 1 - type 3 
                new int[] {400,   5,     8,    150,     0,  70,       1, 6       , 0, 3500}, //level 2 - type 3 
                new int[] {600,   5,     8,    150,     0,  70,       1, 6       , 0, 1500}, //level 3 - type 3 
         },
        new int[][]{
                new int[] {1 ,   30,     8,    100,     0,  70,       0, 0       , 0, 200}, //level 0 - type 0  
                new int[] {2 ,   30,     8,    100,     0,  70,       0, 0       , 0, 300}, //level 1 - type 0
                new int[] {3 ,   30,     8,    100,     0,  70,       0, 0       , 0, 400}, //level 2 - type 0
                new int[] {4 ,   30,     8,    100,     0,  70,       0, 0       , 0, 500}, //level 3 - type 0
                new int[] {10,   30,     8,    100,     0,  70,       0, 1       , 0, 500}, //level 0 - type 1 
                new int[] {13,   30,     8,    100,     0,  70,       0, 1       , 0, 500}, //level 1 - type 1
                new int[] {16,   30,     8,    100,     0,  70,       0, 1       , 0, 500}, //level 2 - type 1
                new int[] {19,   30,     8,    100,     0,  70,       0, 1       , 0, 1500}, //level 3 - type 1
                new int[] {25,   20,     8,    100,     0,  70,       2, 2       , 0, 1500}, //level 0 - type 2
                new int[] {30,   20,     8,    100,     0,  70,       2, 2       , 0, 1500}, //level 1 - type 2
                new int[] {35,   20,     8,    100,     0,  70,       2, 2       , 0, 1500}, //level 2 - type 2
                new int[] {40,   20,     8,    100,     0,  70,       2, 2       , 0, 2000}, //level 3 - type 2
                new int[] {60,   20,     8,    100,     0,  70,       1, 3       , 0, 2000}, //level 0 - type 3 
                new int[] {90,   20,     8,    100,     0,  70,       1, 3       , 0, 2000}, //level 1 - type 3 
                new int[] {120,   20,     8,   100,     0,  70,       1, 3       , 0, 3500}, //level 2 - type 3 
                new int[] {250,   20,     8,   100,     0,  70,       1, 3       , 0, 1500}, //level 3 - type 3 
        },
        new int[][]{
                new int[] {2 ,   20,     8,    120,     0,  70,       1, 0       , 0, 200}, //level 0 - type 0  
                new int[] {4 ,   20,     8,    120,     0,  70,       1, 0       , 0, 300}, //level 1 - type 0
                new int[] {6 ,   20,     8,    120,     0,  70,       1, 0       , 0, 400}, //level 2 - type 0
                new int[] {8 ,   20,     8,    120,     0,  70,       1, 0       , 0, 500}, //level 3 - type 0
                new int[] {12,   15,     8,    120,     0,  70,       1, 1       , 0, 500}, //level 0 - type 1 
                new int[] {16,   15,     8,    120,     0,  70,       1, 1       , 0, 500}, //level 1 - type 1
                new int[] {20,   15,     8,    120,     0,  70,       1, 1       , 0, 500}, //level 2 - type 1
                new int[] {24,   15,     8,    120,     0,  70,       1, 1       , 0, 1500}, //level 3 - type 1
                new int[] {35,   15,     8,    120,     0,  70,       1, 2       , 0, 1500}, //level 0 - type 2
                new int[] {40,   15,     8,    120,     0,  70,       1, 2       , 0, 1500}, //level 1 - type 2
                new int[] {45,   15,     8,    120,     0,  70,       1, 2       , 0, 1500}, //level 2 - type 2
                new int[] {50,   15,     8,    120,     0,  70,       1, 2       , 0, 2000}, //level 3 - type 2
                new int[] {80,   10,     8,    120,     0,  70,       1, 3       , 0, 2000}, //level 0 - type 3 
                new int[] {120,   10,     8,   120,     0,  70,       1, 3       , 0, 2000}, //level 1 - type 3 
                new int[] {180,   10,     8,   120,     0,  70,       1, 3       , 0, 3500}, //level 2 - type 3 
                new int[] {350,   10,     8,   120,     0,  70,       1, 3       , 0, 1500}, //level 3 - type 3 
         },
        new int[][]{
                new int[] {2 ,   20,     8,    220,     0,  70,       0, 0       , 0, 200}, //level 0 - type 0  
                new int[] {4 ,   20,     8,    220,     0,  70,       0, 0       , 0, 300}, //level 1 - type 0
                new int[] {6 ,   20,     8,    220,     0,  70,       0, 0       , 0, 400}, //level 2 - type 0
                new int[] {8 ,   20,     8,    220,     0,  70,       0, 0       , 0, 500}, //level 3 - type 0
                new int[] {12,   15,     8,    220,     0,  70,       0, 1       , 0, 500}, //level 0 - type 1 
                new int[] {15,   15,     8,   220,     0,  70,       0, 1       , 0, 500}, //level 1 - type 1
                new int[] {18,   15,     8,    220,     0,  70,       0, 1       , 0, 500}, //level 2 - type 1
                new int[] {21,   15,     8,    220,     0,  70,       0, 1       , 0, 1500}, //level 3 - type 1
                new int[] {35,   15,     8,    220,     0,  70,       1, 2       , 0, 1500}, //level 0 - type 2
                new int[] {40,   15,     8,    220,     0,  70,       1, 2       , 0, 1500}, //level 1 - type 2
                new int[] {45,   15,     8,    220,     0,  70,       1, 2       , 0, 1500}, //level 2 - type 2
                new int[] {50,   15,     8,    220,     0,  70,       1, 2       , 0, 2000}, //level 3 - type 2
                new int[] {80,   10,     8,    220,     0,  70,       1, 3       , 0, 2000}, //level 0 - type 3 
                new int[] {120,   10,     8,   220,     0,  70,       1, 3       , 0, 2000}, //level 1 - type 3 
                new int[] {180,   10,     8,   220,     0,  70,       1, 3       , 0, 3500}, //level 2 - type 3 
                new int[] {350,   10,     8,   220,     0,  70,       1, 3       , 0, 1500}, //level 3 - type 3 
         }
    };
    /// <summary>
    /// Six rows of six values, labelled 00 to 05 by their comments. No constant in this file names
    /// their columns.
    /// </summary>
    public static readonly int[][] Player = {
                new int[]   {4 ,    20,     8,    50,      1,    300}, //00
                new int[]   {7 ,    1,      8,    50,      1,    300}, //01
                new int[]   {9 ,    1,      8,    50,      1,    300}, //02
                new int[]   {15,    1,      8,    70,      2,   300 }, //03
                new int[]   {5,     15,     8,     100,    3,   300 }, //04
                new int[]   {10,    10,     8,     250,    4,   300 }, //05
    };
    public static readonly int _CostWorker = 350;
    public static readonly int _CostUpdate = 500;
    /// <summary>
    /// Seven entries for indices 0 to 6, of which only indices 4 to 6 are non-zero.
    /// </summary>
    public static readonly int[] _CoolDown = { 0, //00
                                               0, //01
                                               0, //02
                                               0, //03
                                               5, //04
                                               8, //05
                                               5, //06
                                              };  // Thời gian Cooldow của Skill theo từng Player
    /// <summary>
    /// Indexed [enemy level 0-17][column]. The columns follow Enemy's constants: damage, attack
    /// speed in tenths, range, health, move speed in tenths, and the animation folder id. Health
    /// grows fastest, from 4 at level 0 to 400000 at level 17. The folder id is not the row index:
    /// level 11 loads folder 30 and level 17 loads folder 50. Traced through Enemy.SetUp, level 5
    /// gives damage 11, attack interval 2.0, health 250 and speed 1.5. As a boss at game level 1,
    /// that becomes damage 22, health 1000 and an interval of about 0.67.
    /// </summary>
    public static readonly int[][] DataEnemy = {
                new int[] { 3, 20, 1, 4      , 10, 0}, //Level 0: byellow_frog -- 0
                new int[] { 4,  20,    1,    7        , 10, 1}, //Level 1: green_frog  -- 1
                new int[] { 5,  20,    1,    15       , 10, 2}, //Level 2: red_frog  -- 2
                new int[] { 7,  20,    1,    40       , 10, 3 }, //Level 3: red_ninja_frog -- 3
                new int[] { 9,  20,    1,    60       , 10, 5 }, //Level 4: gray_ninja_frog -- 5                
                new int[] { 11,  20,    1,    250       , 15, 6}, //Level 5: bat1 -- 6
                new int[] { 12,  15,    1,    500       , 15, 7}, //Level 6: bat2 -- 7
                new int[] { 14,  15,    1,    800       , 15, 8}, //Level 7: bat3 -- 8
                new int[] { 16,  15,    1,    1500       , 15, 9}, //Level 8: bear -- 9
                new int[] { 18, 15,    1,    3000       , 15, 10}, //Level 9: bomb -- 10
                new int[] { 22,  15,    1,    5000       , 20, 11}, //Level 10: chicken -- 11
                new int[] { 24,  15,    1,    10000       , 20, 30}, //Level 11: duck -- 30
                new int[] { 27,  15,    1,    20000       , 20, 31}, //Level 12: mushroom -- 31
                new int[] { 32,  15,    1,    40000       , 20, 32}, //Level 13: orc -- 32
                new int[] { 36,  15,    1,    100000       , 20, 33}, //Level 14: orc_viking -- 33
                new int[] { 40,  15,    1,    200000       , 20, 34}, //Level 15: pink_slime -- 34
                new int[] { 45,  15,    1,    300000        , 20, 36}, //Level 16: saw, trap -- 36
                new int[] { 60, 15,    1,    400000       , 20, 50}, //Level 17: slime -- 50
        };

    /// <summary>
    /// Five groups, each a list of two-int pairs. Groups hold one or two pairs, and every second
    /// value shown is 0.
    /// </summary>
    public static readonly int[][][] _EnemyWaveLevel = {
        new int[][]
        {
            new int[]{   3, 0},
        },
        new int[][]
        {
            new int[]{   5, 0},
        },
        new int[][]
        {
            new int[]{   7, 0},
        },
        new int[][]
        {
            new int[]{   8, 0},
            new int[]{   9, 0},
        },
        new int[][]
        {
            new int[]{   10, 0},
            new int[]{   1, 0},
        }
    };
}
