/*
 * Holds the game's six road templates as hard-coded data and looks them up by id. Create fills
 * m_TemplateList through LoadTemplates, adding ids 1 to 6 in that order. GetTemplate and
 * FindTemplate first check index id-1 and, if that entry carries another id, scan the whole list.
 * Nothing clears the list, so a second Create appends six more templates. After that, ids 1 to 6
 * still resolve to the first set on the fast path, while id 7 misses both the fast path and the
 * scan and returns null.
 */
using UnityEngine;
using System.Collections;

public class RoadTemplateManager {
	
	/// <summary>
	/// The list is untyped, so every element must be a non-null RoadTemplate: FindTemplate casts
	/// each element it reads and then reads its m_nRoadID.
	/// </summary>
	public ArrayList m_TemplateList = new ArrayList();
	
	/// <summary>
	/// The list starts empty, so every lookup returns null until Create or LoadTemplates has run.
	/// </summary>
	public RoadTemplateManager()
	{
		
	}
	
	public RoadTemplate FindTemplate( int id )
	{
		// Fast path: a template is expected at index id-1. Ids 0 or below, or above Count, return
		// null without scanning, even if some template carries that m_nRoadID.
		if( id>0 && id-1<m_TemplateList.Count )
		{
			RoadTemplate template = (RoadTemplate)m_TemplateList[id-1];
			// A match at the expected index needs no scan; for example, id 3 reads index 2 only.
			if( template.m_nRoadID == id )
			{
				return template;
			}
			else
			{
				// This scan handles a list whose order no longer matches the ids. With templates
				// stored as [id 2, id 1], FindTemplate(1) finds id 2 at index 0, and the scan then
				// returns index 1. The scan returns the first match, so when ids repeat, the
				// earlier template wins.
				for( int i=0 ; i<m_TemplateList.Count ; i++ )
				{
					template = (RoadTemplate)m_TemplateList[i];
					if( template.m_nRoadID == id )
					{
						return template;
					}
				}
			}
		}
		
		// Also reached when no template has the id, so callers have to handle null.
		return null;
	}
	
	/// <summary>
	/// Each numbered block below creates a fresh RoadTemplate in the shared local, sets its fields
	/// and adds it. Ids run from 1 to 6 in the order they are added, which keeps FindTemplate on
	/// its fast path.
	/// </summary>
	public void LoadTemplates()
	{
		RoadTemplate template = null;
		
		// 1
		template = new RoadTemplate();
		// m_nRoadID is the value FindTemplate matches, so it must equal this template's position plus 1.
		template.m_nRoadID = 1;
		template.m_szName = "荒漠狂飙";
		// m_nMoveDir is 1 for templates 1 to 3 and -1 for templates 4 to 6.
		template.m_nMoveDir = 1;
		// In all six templates the icon name is "map_index_" followed by the road id.
		template.m_szIcon = "map_index_1";
		// m_fPlayerStart holds three values. Every m_fAiStart row in the same template repeats the
		// third value: 0 in templates 1, 2 and 6, and 180 in templates 3, 4 and 5.
		template.m_fPlayerStart = new float[]{410.40f, 169.00f, 0f };
		// m_nPathItems is jagged: each inner array is a run of three-number groups, and in these
		// tables every group ends in -1. Template 1 has 6 rows, template 2 has 10, templates 3 and
		// 5 have 13, template 4 has 9 and template 6 has 21.
		template.m_nPathItems = new int[][]{							
									new int[] {7, 1, -1, 1, 10, -1, 18, 3, -1, 2, 3, -1, 19, 3, -1},
									new int[] {3, 1, -1, 7, 2, -1, 1, 30, -1},
									new int[] {19, 1, -1, 2, 3, -1, 1, 10, -1, 18, 3, -1, 3, 1, -1, 6, 1, -1},
									new int[] {1, 30, -1, 20, 1, -1, 2, 3, -1, 19, 3, -1, 6, 2, -1},
									new int[] {3 , 1 , -1 , 1 , 30 , -1 , 18 , 3 , -1 , 6 , 1 , -1 },
									new int[] {1, 10, -1, 20, 1, -1, 2, 3, -1, 1, 10, -1, 19, 3, -1, 2, 3, -1, 18 , 1 , -1 , 17 , 1 , -1 , 16 , 1 , -1 , 6 , 3 , -1 },
								};
		
		// abx is an empty array, not null, in all six templates.
		template.abx = new float[][] {
										
									};
		
		// All six templates share m_nMapType 1, m_nRankTimes {120, 130, 150}, m_nLaps 2 and acd 2.
		// The AI data comes in three parallel arrays: m_nAiMotoIDs, m_fAiStart (rows of four
		// floats) and m_fAiSpeed. Each has 7 entries in every template, so edit them together to
		// keep their lengths equal.
		template.m_nMapType = 1;
		// 刷分
		template.m_nRankTimes = new int[] {120, 130, 150};
		// 完成任务数
		template.m_nTaskCount = 1;
		// 任务描述
		template.m_szTaskTexts = new string[] {};
		// 任务
		template.m_nTasks = new int[][] {};
		// 奖励
		template.m_nRewards = new int[][] {};
		// 赤命材料
		template.m_nLaps = 2;
		// 紫命材料
		template.acd = 2;
		// 目标
		template.m_nAiMotoIDs = new int[] {	4, /*1*/ 
									5, /*2*/
									6, /*3*/
									4, /*4*/
									6, /*5*/
									5, /*6*/
									6, /*7*/	};
		// 终点
		template.m_fAiStart = new float [][] {
                                              new float [] {405, 175, 0, 0}, 
                                              new float [] {412, 175, 0, 0},
                                              new float [] {415, 175, 0, 0},
                                              new float [] {407, 172, 0, 0},
                                              new float [] {410.40f, 172, 0, 0},
                                              new float [] {414, 172, 0, 0},
                                              new float [] {408.5f, 175, 0, 0},
					};
		// 最小金币限制
		template.m_fAiSpeed = new float[] { 34.65f, 34.65f, 34.55f, 34.55f, 34.55f, 34.6f, 34.4f };
		
		// 特殊的Boss效果
		template.m_nCarIDs = new int[] {
										21 , 	// 冰冻
										22 , 	// 时间
										23 , 	// 强攻
									}; 
								
		// 相对于每个坡道起始位置的偏移量
		template.m_fCarStart = new float[][] {
									new float[] { 20 , 0f },// 坡道第一段的偏移量
									new float[] { 150 , -90f },// 坡道第二段的偏移量
									new float[] { 208 , 180f }// 坡道第三段的偏移量
									};
									
								
		// Boss的半径
		template.m_fCarSpeed = new float[] { 20 , 20 , 20 };
		
		// 地图
		template.m_nMapID = 1;
		
		// 背景模式  1.白天 2.夜晚
		template.m_nBgMode = 1;
		
		// Template 1 has no task rows. It and template 4 are the only templates that fill
		// m_nCarIDs, m_fCarStart and m_fCarSpeed; here each has 3 entries, and every m_fCarSpeed
		// value is 20.
		m_TemplateList.Add( template );
		
		// 2
		template = new RoadTemplate();
		// This template is added second, so it sits at index 1 and FindTemplate(2) returns it on
		// the fast path.
		template.m_nRoadID = 2;
		template.m_szName = "极地甬道";
		template.m_nMoveDir = 1;
		template.m_szIcon = "map_index_2";
		// Same start x as template 1 (410.40) but at y 196; its AI rows sit at y 196 to 202 around
		// it.
		template.m_fPlayerStart = new float[]{410.40f, 196.00f, 0f };
		template.m_nPathItems = new int[][]{							
									new int[] {0, 1, -1, 7, 1, -1, 0 , 7 , -1, 0, 12, -1, 18 , 3 , -1, 0, 10, -1},
									new int[] {3, 1, -1, 6, 2, -1, 1, 30, -1, 0, 2, -1, 20 , 3 , -1},
									new int[] {7, 1, -1, 0 , 1 , -1 , 6 , 2 , -1 , 1 , 20 , -1 , 1 , 4 , -1 , 0 , 1 , -1 , 0, 1, -1 , 12 , 1 , -1 , 0 , 1 , -1 , 0 , 1 , -1 , 0 , 1 , -1 },
									new int[] {19 , 1 , -1 , 12 , 1 , -1 , 0 , 1 , -1 , 12 , 1 , -1 , 0 , 1 , -1 , 12 , 1 , -1 , 0 , 2 , -1 , 2 , 3 , -1 , 1 , 10 , -1 , 0 , 3 , -1 , 18 , 3 , -1 , 0 , 3 , -1 },
									new int[] {7, 2, -1, 1, 30, -1},
									new int[] {0, 14, -1, 20 , 1 , -1 , 0 , 12 , -1 , 2 , 3 , -1 , 6 , 2 , -1 , 0 , 5 , -1 , 12 , 1 , -1 , 0 , 5 , -1 , 12 , 1 , -1 , 19, 3, -1 , 0 , 3 , -1 },
									new int[] {3, 1, -1, 7, 2, -1, 1, 30, -1 },
									new int[] {6, 2, -1, 0 , 2 , -1 , 18 , 1 , -1 , 12 , 2 , -1 , 11 , 2 , -1 , 0 , 6 , -1 , 1 , 10 , -1 , 12 , 1 , -1 , 0 , 5 , -1 , 24 , 1 , -1 },
									new int[] {20 , 1 , -1 , 12 , 1 , -1 , 0 , 1 , -1 , 12 , 1 , -1 , 0 , 1 , -1 , 12 , 1 , -1 , 0 , 1 , -1 , 0 , 1 , -1 , 7 , 1 , -1 , 0 , 1 , -1 , 11 , 10 , -1 , 0 , 10 , -1 , 19, 3, -1 , 11 , 3 , -1 },
									new int[] {1, 10, -1, 2, 3, -1, 11 , 4 , -1 , 18 , 1 , -1 , 11 , 6 , -1 , 17 , 1 , -1 , 16 , 1 , -1 },
								};
		
		template.abx = new float[][] {
										
									};
		
		// From here on, task data is kept in three parallel arrays: m_szTaskTexts, m_nTasks (three
		// ints per row) and m_nRewards (two ints per row). They have the same length within
		// templates 2 to 6: 2 here and 3 in templates 3 to 6. m_nTaskCount is 2 in all five. The
		// amount in each text matches the second value of the m_nTasks row at the same index; for
		// example, the 100-coin text pairs with {1, 100, 0}.
		template.m_nMapType = 1;
		// 刷分
		template.m_nRankTimes = new int[] {120, 130, 150};
		// 完成任务数
		template.m_nTaskCount = 2;
		// 任务描述
		template.m_szTaskTexts = new string[] {"任务1：收集100个金币", "任务2：低于3次碰箱子" };
		// 任务
		template.m_nTasks = new int[][] {	new int[] {1, 100 , 0},
										new int[] {12 , 3 , 1},
									};
		// 奖励
		template.m_nRewards = new int[][] {	new int[] {2 , 1},
										new int[] {3 , 1},
									};
		// 赤命材料
		template.m_nLaps = 2;
		// 紫命材料
		template.acd = 2;
		
		// 目标
		template.m_nAiMotoIDs = new int[] {	4, /*1*/
									4, /*2*/
									5, /*3*/
									5, /*4*/
									4, /*5*/
									6, /*6*/
									5, /*7*/
								};
		
		// 终点
		template.m_fAiStart = new float [][] {
                                              new float [] {405, 202, 0, 0},
                                              new float [] {412, 202, 0, 0},
                                              new float [] {415, 202, 0, 0},
                                              new float [] {407, 199, 0, 0},
                                              new float [] {410.40f, 199, 0, 0},
                                              new float [] {414, 199, 0, 0},
                                              new float [] {408.5f, 196, 0, 0},
		};
		
		// 最小金币限制
		template.m_fAiSpeed = new float[] { 36.2f, 36.8f, 35.9f, 36.1f, 36.6f, 36.7f, 36.3f };
		
		// 特殊的Boss效果
		template.m_nCarIDs = new int[] {}; 
		
		// 相对于每个坡道起始位置的偏移量
		template.m_fCarStart = new float[][]{ };
								
		// Boss的半径
		template.m_fCarSpeed = new float[]{};
		
		// 地图
		template.m_nMapID = 2;
		
		// 背景模式  1.白天 2.夜晚
		template.m_nBgMode = 1;
		
		// Templates 2, 3, 5 and 6 set m_nCarIDs, m_fCarStart and m_fCarSpeed to empty arrays
		// rather than null.
		m_TemplateList.Add( template );
		
		// 3
		template = new RoadTemplate();
		template.m_nRoadID = 3;
		template.m_szName = "都市极速";
		template.m_nMoveDir = 1;
		template.m_szIcon = "map_index_3";
		// Templates 3 and 6 use m_nMapID 3 and start the player at x 252.8, away from the 410.40
		// used by the other four.
		template.m_fPlayerStart = new float[]{252.8f, 120f, 180f };
		template.m_nPathItems = new int[][]{	
									new int[] {20 , 1 , -1 , 6 , 2 , -1 , 18 , 3 , -1 , 1 , 10 , -1 , 2 , 3 , -1 , 19 , 1 , -1 , 11 , 7 , -1 },
									new int[] {6 , 2 , -1 , 1 , 30 , -1 },
									new int[] {13 , 1 , -1 , 19 , 3 , -1 , 13 , 2 , -1 , 2 , 3 , -1 , 18 , 1 , -1 },
									new int[] {3 , 1 , -1 , 7 , 2 , -1 , 1 , 30 , -1 , 13 , 1 , -1 },
									new int[] {20 , 3 , -1 , 18 , 1 , -1 , 6 , 1 , -1 , 1 , 10 , -1 , 18 , 3 , -1 },
									new int[] {1, 30, -1, 20, 1, -1, 2, 3, -1, 19, 3, -1},
									new int[] {3 , 1 , -1 , 6 , 2 , -1 , 1 , 30 , -1 },
									new int[] {19 , 1 , -1 , 12, 8, -1, 7, 1, -1, 1 , 10 , -1 , 13 , 1 , -1 , 20 , 3 , -1 , 19 , 1 , -1 , 11 , 8 , -1 },
									new int[] {6 , 2 , -1 , 18 , 3 , -1 , 2 , 3 , -1 , 20 , 1 , -1 , 7 , 1 , -1 , 1 , 10 , -1 , 19 , 3 , -1 },
									new int[] {1 , 30 , -1 , 19 , 1 , -1 },
									new int[] {3 , 1 , -1 , 7 , 2 , -1 , 1 , 30 , -1 , 13 , 1 , -1 },
									new int[] {20 , 3 , -1 , 18 , 1 , -1 , 1 , 30 , -1 , 24 , 1 , -1 },
									new int[] {18 , 3 , -1 , 2 , 3 , -1 , 20 , 1 , -1 , 7 , 3 , -1 , 6 , 2 , -1 , 19 , 3 , -1 , 1 , 10 , -1 , 19 , 1 , -1 , 17 , 1 , -1 , 16 , 1 , -1 },
								};
		
		template.abx = new float[][] {
										
									};
		
		// Template 3's AI speeds, 38.2 to 39.1, are above template 2's 35.9 to 36.8 and template
		// 1's 34.4 to 34.65.
		template.m_nMapType = 1;
		// 刷分
		template.m_nRankTimes = new int[] {120, 130, 150};
		// 完成任务数
		template.m_nTaskCount = 2;
		// 任务描述
		template.m_szTaskTexts = new string[] {"任务1：收集100个金币", "任务2：使用2次棒球棒", "任务3：跳台飞跃3次" };
		// 任务
		template.m_nTasks = new int[][] {	new int[] {1, 100 , 0},
										new int[] {19 , 2 , 0},
										new int[] {6 , 3 , 0},
									};
		// 奖励
		template.m_nRewards = new int[][] {	new int[] {2 , 1},
										new int[] {2 , 1},
										new int[] {3 , 1},
									};
		// 赤命材料
		template.m_nLaps = 2;
		// 紫命材料
		template.acd = 2;
		
		// 目标
		template.m_nAiMotoIDs = new int[] {	
									5 , /*1*/ 
									5 , /*2*/ 
									4 , /*3*/ 
									4 , /*4*/ 
									6 , /*5*/ 
									6 , /*6*/ 
									4 , /*7*/ 
								};
		
		// 终点
		template.m_fAiStart = new float [][] {
                                              
			                                  new float [] {255 , 118 , 180 , 3},
                                              new float [] {250.60f , 118 , 180 , 3},
                                              new float [] {256.5f , 115 , 180 , 6},
                                              new float [] {252.5f , 115 , 180 , 6},
                                              new float [] {249.50f , 115 , 180 , 6},
                                              new float [] {255 , 112 , 180 , 9},
                                              new float [] {250.60f , 112 , 180 , 9},
		};
		
		// 最小金币限制
		template.m_fAiSpeed = new float[] { 38.2f, 38.6f, 39.1f, 39.0f, 38.5f, 38.8f, 38.7f };
		
		// 特殊的Boss效果
		template.m_nCarIDs = new int[] {}; 
		
		// 相对于每个坡道起始位置的偏移量
		template.m_fCarStart = new float[][]{ };
								
		// Boss的半径
		template.m_fCarSpeed = new float[] { };
		
		// 地图
		template.m_nMapID = 3;
		
		// 背景模式  1.白天 2.夜晚
		template.m_nBgMode = 1;
		
		// Template 3 is the last with m_nMoveDir 1 and m_nBgMode 1; templates 4 to 6 use -1 and 2.
		m_TemplateList.Add( template );
		
		
		// 4
		template = new RoadTemplate();
		// Templates 4, 5 and 6 reuse map ids 1, 2 and 3, in the same order as templates 1, 2 and
		// 3, with m_nBgMode 2 instead of 1.
		template.m_nRoadID = 4;
		template.m_szName = "再战戈壁";
		template.m_nMoveDir = -1;
		template.m_szIcon = "map_index_4";
		// Same start x as template 1, which shares its map id, but with 180 as the third value
		// instead of 0.
		template.m_fPlayerStart = new float[]{410.40f, 195f, 180f };
		template.m_nPathItems = new int[][]{
									new int[] {1 , 10 , -1 , 7 , 1 , -1 , 18 , 3 , -1 } ,
									new int[] {1 , 30 , -1 , 20 , 3 , -1 , 24 , 1 , -1 , 7 , 1 , -1 } ,
									new int[] {1 , 30 , -1 , 7 , 2 , -1 , 3 , 1 , -1 } ,
									new int[] {19 , 1 , -1 , 2 , 3 , -1 , 1 , 10 , -1 , 18 , 3 , -1 , 7 , 1 , -1 } ,
									new int[] {1 , 30 , -1 , 7 , 1 , -1 } ,
									new int[] {20 , 1 , -1 , 2 , 3 , -1 , 1 , 10 , -1 , 19 , 3 , -1 , 7 , 1 , -1 } ,
									new int[] {1 , 30 , -1 , 7 , 2 , -1 , 3 , 1 , -1 } ,
									new int[] {18 , 1 , -1 , 1 , 10 , -1 , 20 , 1 , -1 , 2 , 3 , -1 , 1 , 10 , -1 , 19 , 3 , -1 , 7 , 2 , -1 } ,
									new int[] {1 , 30 , -1 , 18 , 1 , -1 , 16 , 1 , -1 , 17 , 1 , -1 } ,
								};
		
		template.abx = new float[][] {
										
									};
		
		// Template 4 follows the same parallel task and reward layout, with 3 rows each; its AI
		// speeds run from 40.1 to 40.7.
		template.m_nMapType = 1;
		// 刷分
		template.m_nRankTimes = new int[] {120, 130, 150};
		// 完成任务数
		template.m_nTaskCount = 2;
		// 任务描述
		template.m_szTaskTexts = new string[] {"任务1：收集120个金币", "任务2：收集3个氮气", "任务3：无损伤" };
		// 任务
		template.m_nTasks = new int[][] {	new int[] {1, 120 , 0},
										new int[] {2 , 3 , 0},
										new int[] {0 , 0 , 2},
									};
		// 奖励
		template.m_nRewards = new int[][] {	new int[] {2 , 1},
										new int[] {4 , 1},
										new int[] {5 , 1},
									};
		// 赤命材料
		template.m_nLaps = 2;
		// 紫命材料
		template.acd = 2;
		
		// 目标
		template.m_nAiMotoIDs = new int[] {	4, /*1*/ 
									5, /*2*/
									6, /*3*/
									4, /*4*/
									5, /*5*/
									6, /*6*/
									4, /*7*/	};
		
		// 终点
		template.m_fAiStart = new float [][] {
                                              new float [] {405.40f, 189, 180, 0}, 
                                              new float [] {408.80f, 189, 180, 0},
                                              new float [] {415.20f, 189, 180, 0},
                                              new float [] {407, 192, 180, 0},
                                              new float [] {410.40f, 192, 180, 0},
                                              new float [] {414, 192, 180, 0},
                                              new float [] {412, 189, 180, 0},
					};
		// 最小金币限制
		template.m_fAiSpeed = new float[] { 40.2f, 40.1f, 40.4f, 40.7f, 40.5f, 40.3f, 40.6f  };
		
		// 特殊的Boss效果
		template.m_nCarIDs = new int[] {
										21 , 22 , 21 , 
										21 , 23 , 21 , 
										22 , 21 , 21 , 
										23 , 21 , 22 , 
										21 , 21 , 
									}; 
								
		// 相对于每个坡道起始位置的偏移量
		template.m_fCarStart = new float[][] {
			 						new float[] { 50 , 180f }, 	// 坡道第一段的偏移量
			 						new float[] { 25 , 180f }, 	// 坡道第二段的偏移量
									new float[] { 60 , 180f },	// 坡道第三段的偏移量
			 						
			 						new float[] { 150 , 90 }, 	// 坡道第四段的偏移量
			 						new float[] { 85 , 135 }, 	// 坡道第五段的偏移量
									new float[] { 135 , 90 },	// 坡道第六段的偏移量
			 						
			 						new float[] { 255 , 0 }, 	// 坡道第七段的偏移量
			 						new float[] { 175 , 45 }, 	// 坡道第八段的偏移量
									new float[] { 248 , 0 },	// 坡道第九段的偏移量
			 						
			 						new float[] { 290 , -45 }, 	// 坡道第十段的偏移量
			 						new float[] { 230 , 0 }, 	// 坡道第十一段的偏移量
									new float[] { 243 , -90 },	// 坡道第十二段的偏移量
			 						
			 						new float[] { 350 , -90 }, 	// 坡道第十三段的偏移量
									new float[] { 380 , -135 },	// 坡道第十四段的偏移量
									};
									
								
		// Boss的半径
		template.m_fCarSpeed = new float[] {
									20 , 20 , 20 , 
									20 , 20 , 20 , 
									20 , 20 , 20 , 
									20 , 20 , 20 ,
									20 , 20 , 
								  };
		
		// 地图
		template.m_nMapID = 1;
		
		// 背景模式  1.白天 2.夜晚
		template.m_nBgMode = 2;
		
		// Template 4 is the only one with 14 entries in m_nCarIDs, m_fCarStart and m_fCarSpeed.
		m_TemplateList.Add( template );
		
		// 5
		template = new RoadTemplate();
		template.m_nRoadID = 5;
		template.m_szName = "冰川魅影";
		template.m_nMoveDir = -1;
		template.m_szIcon = "map_index_5";
		// Start y is 222, and the AI rows of this template sit at y 216, 219 and 222, three to a
		// row and one in the last.
		template.m_fPlayerStart = new float[]{410.40f, 222f, 180f };
		template.m_nPathItems = new int[][]{						
									new int[] {1 , 10 , -1 , 7 , 1 , -1 , 13 , 2 , -1 , 0 , 7 , -1 , 18 , 3 , -1 , 13 , 2 , -1 , 0 , 7 , -1 },
									new int[] {1 , 10 , -1 , 2 , 3 , -1 , 7 , 1 , -1 , 20 , 3 , -1 , 24 , 1 , -1 , 13 , 4 , -1 },
									new int[] {1 , 30 , -1 , 7 , 2 , -1 , 3 , 1 , -1 , 11 , 1 , -1 , 13 , 1 , -1 },
									new int[] {19 , 1 , -1 , 11 , 1 , -1 , 1 , 10 , -1 , 7 , 1 , -1 , 18 , 3 , -1 , 13 , 4 , -1 , 7 , 1 , -1 },
									new int[] {1 , 30 , -1 , 6 , 2 , -1 , 3 , 1 , -1 },
									new int[] {20 , 1 , -1 , 1 , 20 , -1 , 7 , 2 , -1 },
									new int[] {2 , 3 , -1 , 19 , 3 , -1 , 13 , 6 , -1 },
									new int[] {1 , 30 , -1 , 7 , 2 , -1 , 3 , 1 , -1 , 13 , 3 , -1 },
									new int[] {18 , 3 , -1 , 1 , 10 , -1 , 7 , 1 , -1 , 13 , 3 , -1 },
									new int[] {20 , 3 , -1, 11 , 8 , -1 , 2 , 3 , -1 } ,
									new int[] {1 , 20, -1 , 11 , 3 , -1 , 7 , 2 , -1 , 19 , 3 , -1 , 13 , 2 , -1 } ,
									new int[] {1 , 30, -1 , 7 , 2 , -1 , 3 , 1 , -1 } ,
									new int[] {13 , 2 , -1 , 18 , 1 , -1 , 16 , 1 , -1 , 17 , 1 , -1 } ,
								};
		
		template.abx = new float[][] {
										
									};
		
		// Every AI speed in this template is either 39.0 or 39.5.
		template.m_nMapType = 1;
		// 刷分
		template.m_nRankTimes = new int[] {120, 130, 150};
		// 完成任务数
		template.m_nTaskCount = 2;
		// 任务描述
		template.m_szTaskTexts = new string[] {"任务1：收集100个金币", "任务2：使用3次啤酒瓶", "任务3：低于3次死亡" };
		// 任务
		template.m_nTasks = new int[][] {	new int[] { 1 , 100 , 0},
										new int[] { 18 , 3 , 0},
										new int[] { 0 , 3 , 2},
									};
		// 奖励
		template.m_nRewards = new int[][] {	new int[] {2 , 1},
										new int[] {5 , 1},
										new int[] {6 , 1},
									};
		// 赤命材料
		template.m_nLaps = 2;
		// 紫命材料
		template.acd = 2;
		
		// 目标
		template.m_nAiMotoIDs = new int[] {	6 , /*1*/ 
									5 , /*2*/ 
									4 , /*3*/ 
									4 , /*4*/ 
									5 , /*5*/ 
									6 , /*6*/ 
									5 , /*7*/ 
								};
		
		// 终点
		template.m_fAiStart = new float [][] {
                                              new float [] {405.40f, 216f, 180 , 0}, 
                                              new float [] {408.80f, 216f, 180 , 0},
                                              new float [] {415.20f, 216f, 180 , 0},
                                              new float [] {407, 219, 180 , 0},
                                              new float [] {410.40f, 219, 180 , 0},
                                              new float [] {414, 219, 180 , 0},
                                              new float [] {412, 222, 180 , 0},
					};
		// 最小金币限制
		template.m_fAiSpeed = new float[] { 39.5f, 39.0f, 39.0f, 39.5f, 39.5f, 39.0f, 39.0f   };
		
		// 特殊的Boss效果
		template.m_nCarIDs = new int[] {}; 
		
		// 相对于每个坡道起始位置的偏移量
		template.m_fCarStart = new float[][]{};
								
		// Boss的半径
		template.m_fCarSpeed = new float[]{};
		
		// 地图
		template.m_nMapID = 2;
		
		// 背景模式  1.白天 2.夜晚
		template.m_nBgMode = 2;
		
		m_TemplateList.Add( template );
		
		
		
		// 6
		template = new RoadTemplate();
		template.m_nRoadID = 6;
		template.m_szName = "王者归来";
		template.m_nMoveDir = -1;
		template.m_szIcon = "map_index_6";
		// Shares map 3 and start x 252.80 with template 3, but the third value is 0 instead of
		// 180, matching its AI rows.
		template.m_fPlayerStart = new float[]{252.80f, 95f, 0f };
		// With 21 rows, this template has the most path rows of the six.
		template.m_nPathItems = new int[][]{
									new int[] {20 , 1 , -1 , 2 , 3 , -1 , 13 , 6 , -1 , 7 , 1 , -1 , 24 , 1 , -1 } ,
									new int[] {1 , 10 , -1 , 2 , 3 , -1 , 13 , 5 , -1 , 19 , 1 , -1 } ,
									new int[] {1 , 30 , -1 , 6 , 2 , -1 , 13 , 2 , -1 } ,
									new int[] {19 , 3 , -1 , 13 , 2 , -1 , 2 , 3 , -1 , 13 , 4 , -1 , 18 , 1 , -1 , 13 , 4 , -1 } ,
									new int[] {1 , 30 , -1 , 7 , 2 , -1 , 3 , 1 , -1 , 13 , 2 , -1 } ,
									new int[] {20 , 3 , -1 , 13 , 8 , -1 , 19 , 1 , -1 , 7 , 1 , -1 , 18 , 3 , -1 , 6 , 2 , -1 } ,
									new int[] {1 , 30 , -1 } ,
									new int[] {13 , 3 , -1 , 11 , 1 , -1 , 20 , 1 , -1 , 13 , 3 , -1 , 11 , 1 , -1 , 2 , 3 , -1 , 13 , 3 , -1 , 11 , 1 , -1 , 19 , 3 , -1 } ,
									new int[] {1 , 30 , -1 , 6 , 2 , -1 , 3 , 1 , -1 , 13 , 3 , -1 } ,
									new int[] {19 , 1 , -1 , 13 , 3 , -1 , 1 , 10 , -1 , 7 , 1 , -1 , 13 , 3 , -1 } ,
									new int[] {20 , 3 , -1 , 13 , 8 , -1 , 19 , 1 , -1 } ,
									new int[] {2 , 3 , -1 , 6 , 2 , -1 , 18 , 3 , -1 , 13 , 4 , -1 } ,
									new int[] {20 , 1 , -1 , 13 , 5 , -1 , 12 , 3 , -1 , 1 , 10 , -1 , 7 , 1 , -1 , 19 , 3 , -1 } ,
									new int[] {13 , 3 , -1 , 1 , 20 , -1 } ,
									new int[] {19 , 1 , -1 , 13 , 10 , -1 } ,
									new int[] {1 , 10 , -1 , 13 , 1 , -1 , 1 , 10 , -1 , 7 , 2 , -1 , 3 , 1 , -1 } ,
									new int[] {20 , 3 , -1 , 13 , 3 , -1 , 11 , 1 , -1 , 18 , 1 , -1 , 13 , 4 , -1 } ,
									new int[] {1 , 30 , -1 } ,
									new int[] {13 , 2 , -1 , 11 , 2 , -1 , 18 , 3 , -1 , 6 , 2 , -1 , 2 , 3 , -1 } ,
									new int[] {20 , 1 , -1 , 13 , 2 , -1 , 6 , 2 , -1 , 2 , 3 , -1 , 19 , 3 , -1 } ,
									new int[] {1 , 10 , -1 , 7 , 1 , -1 , 19 , 1 , -1 , 16 , 1 , -1 , 17 , 1 , -1 } ,
								};
		
		template.abx = new float[][] {
										
									};
		
		// The last reward row here is {7, 1000}, the only reward row whose second value is not 1;
		// every template with tasks starts its rewards with {2, 1}.
		template.m_nMapType = 1;
		// 刷分
		template.m_nRankTimes = new int[] {120, 130, 150};
		// 完成任务数
		template.m_nTaskCount = 2;
		// 任务描述
		template.m_szTaskTexts = new string[] {"任务1：收集150个金币", "任务2：跳台飞跃3次", "任务3：低于5次死亡" };
		// 任务
		template.m_nTasks = new int[][] {	new int[] { 1 , 150 , 0},
										new int[] { 6 , 3 , 0},
										new int[] { 0 , 5 , 2},
									};
		// 奖励
		template.m_nRewards = new int[][] {	new int[] {2 , 1},
										new int[] {6 , 1},
										new int[] {7 , 1000},
									};
		// 赤命材料
		template.m_nLaps = 2;
		// 紫命材料
		template.acd = 2;
		
		// 目标
		template.m_nAiMotoIDs = new int[] {	
									6 , /*1*/ 
									6 , /*2*/ 
									5 , /*3*/ 
									4 , /*4*/ 
									5 , /*5*/ 
									6 , /*6*/ 
									6 , /*7*/ 
								};
		
		// 终点
		template.m_fAiStart = new float [][] {
                                              new float [] {250.60f, 97, 0 , 3},
                                              new float [] {254.8f, 97, 0 , -3},
                                              new float [] {249.0f, 100, 0 , 6},
                                              new float [] {252.8f, 100, 0 , 0},
                                              new float [] {256.8f, 100, 0 , -6},
                                              new float [] {250.60f, 103, 0 , 9},
                                              new float [] {254.8f, 103, 0 , -9},
					};
		// 最小金币限制
		template.m_fAiSpeed = new float[] { 40.5f, 40.0f , 40.0f, 40.5f, 40.5f, 40.0f, 40.0f   };
		
		// 特殊的Boss效果
		template.m_nCarIDs = new int[] {}; 
		
		// 相对于每个坡道起始位置的偏移量
		template.m_fCarStart = new float[][]{};
								
		// Boss的半径
		template.m_fCarSpeed = new float[]{};
		
		// 地图
		template.m_nMapID = 3;
		
		// 背景模式  1.白天 2.夜晚
		template.m_nBgMode = 2;
		
		// After a single load the list holds six templates, so FindTemplate returns null for ids
		// above 6.
		m_TemplateList.Add( template );
	}
	
	/// <summary>
	/// Thin wrapper over FindTemplate, with the same null result on a miss.
	/// </summary>
	public RoadTemplate GetTemplate( int id )
	{
		return FindTemplate( id );
	}
	
	/// <summary>
	/// Must be called before any lookup can succeed.
	/// </summary>
	public void Create ()
	{
		LoadTemplates();
	}
}
