/*
 * Builds an in-memory catalog of twenty gift packages and looks them up by gift ID or by SDK ID.
 * Create must run once before either lookup, because the list starts empty and both lookups return
 * null on an empty list. Each entry gets an ID, display strings, a price, an SDK ID and a content
 * table of two-int arrays. Entries are appended in ascending ID order, and GetTemplate's
 * direct-index shortcut depends on that order. The list is public and shared, so anything other
 * code adds to it is searched too.
 */
using System;
using System.Collections;
using UnityEngine;

public class GiftTemplateManager
{
    /// <summary>
    /// The list is an untyped ArrayList, so each read in the lookups casts to GiftTemplate, and an
    /// element of any other type would make those casts throw InvalidCastException. Index i is
    /// expected to hold gift ID i + 1.
    /// </summary>
    public ArrayList GiftTemplateList = new ArrayList();
    /// <summary>
    /// Appends IDs 1 to 20 in order without clearing the list, so a second call duplicates every
    /// entry and lookups still return the first copy. The single variable gt is reused, so a new
    /// GiftTemplate must be created before each block, or the next block would overwrite an object
    /// already in the list.
    /// </summary>
    public void Create()
    {
        //没有现价和图标默认空字段
        #region 免费
        GiftTemplate gt;
        // The first four entries share SDK ID 0 and a pay count of 0, so GetTemplateOfSdkID(0)
        // returns only gift 1.
        gt = new GiftTemplate();
        gt.m_GiftID = 1;
        gt.m_Name = "免费大礼包";
        gt.m_SdkID = 0;
        gt.m_Decorate = "libaotubiao";
        gt.m_TagName = "";
        gt.m_PayCount = 0;
        // m_Content is a jagged array whose rows each hold two ints. The number of rows differs
        // per gift, from one up to eight for gift 19, so code reading it must loop over the rows
        // rather than assume a size.
        gt.m_Content = new int[][]{new int[]{ 8, 1}, new int[]{ 2, 1}};
        gt.m_ShowBg = "libao_flag2";
        gt.m_Text = "购买免费大礼包，原价6元，现免费可得";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 2;
        gt.m_Name = "免费爱心大礼包";
        gt.m_SdkID = 0;
        gt.m_Decorate = "libaotubiao";
        gt.m_TagName = "";
        gt.m_PayCount = 0;
        gt.m_Content = new int[][] { new int[] { 7, 150} };
        gt.m_ShowBg = "libao_flag2";
        gt.m_Text = "购买免费爱心大礼包，原价6元，现免费可得";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 3;
        gt.m_Name = "免费技巧手套礼包";
        gt.m_SdkID = 0;
        gt.m_Decorate = "libaotubiao";
        gt.m_TagName = "";
        gt.m_PayCount = 0;
        gt.m_Content = new int[][] { new int[] { 2, 1} };
        gt.m_ShowBg = "libao_flag2";
        gt.m_Text = "购买免费技巧手套礼包，原价6元，现免费可得";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 4;
        gt.m_Name = "免费开局冲刺礼包";
        gt.m_SdkID = 0;
        gt.m_Decorate = "libaotubiao";
        gt.m_TagName = "";
        gt.m_PayCount = 0;
        gt.m_Content = new int[][] { new int[] { 3, 1 }};
        gt.m_ShowBg = "libao_flag2";
        gt.m_Text = "购买免费开局冲刺礼包，原价6元，现免费可得";
        GiftTemplateList.Add(gt);

        // The object created here is the one filled in as gift 5 below. The region boundary falls
        // between its construction and its field assignments.
        gt = new GiftTemplate();
        #endregion
        #region 充值
        gt.m_GiftID = 5;
        gt.m_Name = "新手礼包";
        gt.m_SdkID = 1;
        gt.m_Decorate = "libao_xishou";
        gt.m_TagName = "caozhi";
        // This pay count is fractional (0.01), while the later paid entries use whole numbers.
        gt.m_PayCount = 0.01f;
        gt.m_Content = new int[][] { new int[] { 7, 200} };
        gt.m_ShowBg = "libao_flag3";
        gt.m_Text = "购买新手礼包，原价6元，现仅需0.01元";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 6;
        gt.m_Name = "祝福礼包";
        gt.m_SdkID = 2;
        gt.m_Decorate = "libao_zhufu";
        gt.m_TagName = "caozhi";
        gt.m_PayCount = 0.01f;
        gt.m_Content = new int[][] { new int[] { 6, 1} };
        gt.m_ShowBg = "libao_flag3";
        gt.m_Text = "购买祝福礼包，原价6元，现仅需0.01元";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();

        gt.m_GiftID = 7;
        gt.m_Name = "20点体力";
        gt.m_SdkID = 3;
        gt.m_Decorate = "tilitubiao2";
        gt.m_TagName = "wuzhe";
        // The m_Text strings state prices on their own and are not built from m_PayCount, so
        // changing one leaves the other unchanged.
        gt.m_PayCount = 20;
        gt.m_Content = new int[][] { new int[] { 8, 20 } };
        gt.m_ShowBg = "libao_flag4";
        gt.m_Text = "购买20点体力礼包，原价50元，现仅需20元";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 8;
        gt.m_Name = "5点体力";
        gt.m_SdkID = 4;
        gt.m_Decorate = "tilitubiao";
        gt.m_TagName = "liuzhe";
        gt.m_PayCount = 6;
        gt.m_Content = new int[][] { new int[] { 8, 5} };
        gt.m_ShowBg = "libao_flag4";
        gt.m_Text = "恢复5体力";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 9;
        gt.m_Name = "体力上限+1";
        gt.m_SdkID = 5;
        gt.m_Decorate = "tilitubiao";
        gt.m_TagName = "caozhi";
        gt.m_PayCount = 4;
        gt.m_Content = new int[][] { new int[] { 11, 1 } };
        gt.m_ShowBg = "libao_flag4";
        gt.m_Text = "体力上限+1";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 10;
        gt.m_Name = "金币大礼包";
        gt.m_SdkID = 6;
        gt.m_Decorate = "jinbitubiao3";
        gt.m_TagName = "xianshi";
        gt.m_PayCount = 20;
        gt.m_Content = new int[][] { new int[] { 7, 100000} };
        gt.m_ShowBg = "libao_flag4";
        gt.m_Text = "购买金币大礼包礼包，原价50元，现仅需20元";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 11;
        gt.m_Name = "3万金币";
        gt.m_SdkID = 7;
        gt.m_Decorate = "jinbitubiao2";
        gt.m_TagName = "caozhi";
        gt.m_PayCount = 6;
        gt.m_Content = new int[][] { new int[] { 7, 30000} };
        gt.m_ShowBg = "libao_flag4";
        gt.m_Text = "3万金币";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 12;
        gt.m_Name = "3000金币";
        gt.m_SdkID = 8;
        gt.m_Decorate = "jinbitubiao1";
        gt.m_TagName = "chanxiao";
        gt.m_PayCount = 2;
        gt.m_Content = new int[][] { new int[] { 7, 3000} };
        gt.m_ShowBg = "libao_flag4";
        gt.m_Text = "3000金币";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 13;
        gt.m_Name = "限时大礼包";
        gt.m_SdkID = 9;
        gt.m_Decorate = "libao_xianshi";
        gt.m_TagName = "xianshi";
        gt.m_PayCount = 6;
        gt.m_Content = new int[][] { new int[] { 8, 1}, new int[]{ 2 ,1}, new int[]{ 3, 1 }, new int[]{ 4, 1}, new int[]{ 1, 1 }, new int[]{ 5, 1 } };
        gt.m_ShowBg = "libao_flag4";
        gt.m_Text = "购买限时大礼包，原价20元，现仅需6元";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 14;
        gt.m_Name = "蓝宝龙300礼包";
        gt.m_SdkID = 10;
        gt.m_Decorate = "libao_moto2";
        gt.m_TagName = "xianshi";
        gt.m_PayCount = 10;
        gt.m_Content = new int[][] { new int[] { 9, 1 }, new int[] { 7, 5000 }, new int[] { 1, 2 }, new int[] { 2, 2 } };
        gt.m_ShowBg = "libao_flag1";
        gt.m_Text = "购买蓝宝龙300礼包，原价30元，现仅需10元";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 15;
        gt.m_Name = "川崎忍者礼包";
        gt.m_SdkID = 11;
        gt.m_Decorate = "libao_moto3";
        gt.m_TagName = "xianshi";
        gt.m_PayCount = 20;
        gt.m_Content = new int[][] { new int[] { 10, 1 }, new int[] { 7, 5000 }, new int[] { 1, 3 }, new int[]{ 2, 3 }, new int[]{ 3, 3 }, new int[]{ 4 ,3 } };
        gt.m_ShowBg = "libao_flag1";
        gt.m_Text = "购买川崎忍者礼包，原价50元，现仅需20元";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 16;
        gt.m_Name = "导弹大礼包";
        gt.m_SdkID = 12;
        gt.m_Decorate = "libao_daodan";
        gt.m_TagName = "caozhi";
        gt.m_PayCount = 6;
        gt.m_Content = new int[][] { new int[] { 1, 6 } };
        gt.m_ShowBg = "libao_flag4";
        gt.m_Text = "购买导弹大礼包，原价20元，现仅需6元";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 17;
        gt.m_Name = "通关大礼包";
        gt.m_SdkID = 13;
        gt.m_Decorate = "libao_tonguan";
        gt.m_TagName = "caozhi";
        gt.m_PayCount = 8;
        gt.m_Content = new int[][] { new int[] { 2, 2 }, new int[] { 8, 2 }, new int[] { 1, 2 }, new int[]{ 7, 6000 }};
        gt.m_ShowBg = "libao_flag4";
        gt.m_Text = "购买通关大礼包，原价30元，现仅需8元";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 18;
        gt.m_Name = "闯关大礼包";
        gt.m_SdkID = 14;
        gt.m_Decorate = "libao_chuanguan";
        gt.m_TagName = "rexiao";
        gt.m_PayCount = 10;
        gt.m_Content = new int[][] { new int[] { 8, 2 }, new int[] { 1, 2 }, new int[] { 2, 2 }, new int[]{ 3 ,2 }, new int[] { 4, 2}, new int[] { 5, 2 }, new int[] {6, 2 } };
        gt.m_ShowBg = "libao_flag4";
        gt.m_Text = "购买闯关大礼包，原价30元，现仅需10元";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 19;
        gt.m_Name = "豪华大礼包";
        gt.m_SdkID = 15;
        gt.m_Decorate = "libao_haohua";
        gt.m_TagName = "xianshi";
        gt.m_PayCount = 20;
        gt.m_Content = new int[][] { new int[] { 8, 10 }, new int[] { 1, 10 }, new int[] { 2, 10 }, new int[] { 3, 10 }, new int[] { 4, 10 }, new int[] { 5, 10 }, new int[] { 6, 10 }, new int[] { 7, 10000 } };
        gt.m_ShowBg = "libao_flag4";
        gt.m_Text = "购买豪华大礼包，原价50元，现仅需20元";
        GiftTemplateList.Add(gt);

        gt = new GiftTemplate();
        gt.m_GiftID = 20;
        gt.m_Name = "超级打折礼包";
        // Gift 5, earlier in the list, also uses SDK ID 1, so GetTemplateOfSdkID(1) returns gift 5
        // and never this entry. Only GetTemplate(20) reaches it.
        gt.m_SdkID = 1;
        gt.m_Decorate = "";
        gt.m_TagName = "";
        // This is the only entry whose text prices it in gold coins (金币), and its pay count of
        // 35000 matches that text.
        gt.m_PayCount = 35000;
        gt.m_Content = new int[][] { new int[] { 2, 2 }, new int[] { 3, 2 }, new int[] { 4, 2}, new int[] { 5, 2 }, new int[] { 6, 2 }
        };
        gt.m_ShowBg = "libao_flag4";
        gt.m_Text = "购买超级打折礼包，原价70000金币，现仅需35000金币";
        GiftTemplateList.Add(gt);
        #endregion
    }
    /// <summary>
    /// Tries the slot at giftID - 1 first, which hits for every ID while Create's ascending order
    /// is intact. For example, giftID 5 reads index 4 and returns it at once. IDs below 1 or above
    /// Count return null without any scan, so an entry whose ID exceeds the list size can never be
    /// found here.
    /// </summary>
    public GiftTemplate GetTemplate(int giftID)
    {
        if (giftID > 0 && giftID - 1 < GiftTemplateList.Count)
        {
            GiftTemplate gt = (GiftTemplate)GiftTemplateList[giftID - 1];
            if (gt.m_GiftID == giftID)
            {
                return gt;
            }
            // This fallback scan runs only when the slot holds a different ID, for example after
            // entries are inserted or removed out of order. It returns the first entry whose ID
            // matches.
            for (int i = 0; i < GiftTemplateList.Count; i++)
            {
                gt = (GiftTemplate)GiftTemplateList[i];
                if (gt.m_GiftID == giftID)
                {
                    return gt;
                }
            }

        }
        return null;
    }
    /// <summary>
    /// Linear scan that returns the first entry whose SDK ID matches, or null if none does. Because
    /// SDK IDs 0 and 1 are shared, list order decides which entry wins.
    /// </summary>
    public GiftTemplate GetTemplateOfSdkID(int sdkId)
    {
        for (int i = 0; i < GiftTemplateList.Count; i++)
        {
            if (((GiftTemplate)GiftTemplateList[i]).m_SdkID == sdkId)
            {
                return (GiftTemplate)GiftTemplateList[i];
            }
        }
        return null;
    }
}
