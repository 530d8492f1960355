/*
 * Builds a key-to-text table for the UI from a LocalizingSheet asset and answers text lookups from
 * it. Awake loads the sheet from Resources and copies one language column of each row into
 * dicStringByKey. The language is fixed in code, so the Zhtw column fills the table. GetLangValue
 * is the lookup entry point: it checks that the key is in that table, then ChangeLangText returns
 * either a hard-coded literal for listed keys or the table value. The Set* methods call SetFont
 * before writing to a Text, and the song and tile helpers build keys such as "Song_Info_3" from an
 * id. Awake must run before any lookup, because the table starts empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using YCoolSDK;
using System.Text;

public class LocalizingStringManager : MonoSingleton<LocalizingStringManager>
{
  /// <summary>
  /// Assigned by SetFont for languages other than Japanese and ChineseTraditional; with the
  /// language fixed in SetFont, this branch is not taken.
  /// </summary>
  public Font defaultFont;
  /// <summary>
  /// Assigned by SetFont for Japanese and ChineseTraditional; since SetFont fixes the language to
  /// ChineseTraditional, every Text passed through the Set* methods gets this font.
  /// </summary>
  public Font japaneseFont;

  /// <summary>
  /// The sheet is kept after Awake so GetTileEnglishName can read the En column directly, whatever
  /// language filled the table.
  /// </summary>
  private LocalizingSheet langDatas;

  /// <summary>
  /// Holds key to text for the single language chosen in Awake; it is filled once and read by
  /// GetLangValue and ChangeLangText. ChangeLangText's literals are only returned for keys that are
  /// also present here.
  /// </summary>
  private Dictionary<string, string> dicStringByKey = new Dictionary<string, string>();
  
  public override void Awake()
  {
    // The base class Awake runs before the table is built.
    base.Awake();
    
    // The path is relative to a Resources folder; if no asset is found there, Resources.Load
    // returns null and the loop below throws NullReferenceException.
    langDatas = Resources.Load<LocalizingSheet>("Sheets/LocalizingSheet");

    // The language is a fixed value here, not read from the device, so the switch below always
    // takes the ChineseTraditional branch and stores the Zhtw column.
    SystemLanguage language = SystemLanguage.ChineseTraditional;

    for (int i = 0; i < langDatas.dataArray.Length; i++)
    {
     
      // Each case copies one column of the row under its Key; a language with no case of its own
      // takes the En column through default.
      switch (language)
      {
        default:
          // The indexer assignment is used rather than Add, so a key repeated in the sheet keeps
          // the value from its last row instead of throwing. A null Key throws
          // ArgumentNullException.
          dicStringByKey[langDatas.dataArray[i].Key] = langDatas.dataArray[i].En;
          break;
          
        case SystemLanguage.Indonesian: 
          dicStringByKey[langDatas.dataArray[i].Key] = langDatas.dataArray[i].Id;
          break;
          
        case SystemLanguage.Portuguese: 
          dicStringByKey[langDatas.dataArray[i].Key] = langDatas.dataArray[i].Pt;
          break;
          
        case SystemLanguage.Korean: 
          dicStringByKey[langDatas.dataArray[i].Key] = langDatas.dataArray[i].Ko;
          break;
          
        case SystemLanguage.Japanese: 
          dicStringByKey[langDatas.dataArray[i].Key] = langDatas.dataArray[i].Jp;
          break;

        case SystemLanguage.Vietnamese: 
          dicStringByKey[langDatas.dataArray[i].Key] = langDatas.dataArray[i].Vn;
          break;
          
        case SystemLanguage.Thai: 
          dicStringByKey[langDatas.dataArray[i].Key] = langDatas.dataArray[i].Th;
          break;
          
        case SystemLanguage.ChineseTraditional: 
          dicStringByKey[langDatas.dataArray[i].Key] = langDatas.dataArray[i].Zhtw;
          break;
      }
    }
  }

  /// <summary>
  /// Called by GetLangValue only after the key is confirmed in dicStringByKey. A key listed in this
  /// switch returns its hard-coded literal whatever the sheet holds, and any other key returns the
  /// table value. For example, "Song_Info_12" returns its literal even if the sheet row for it has
  /// different text. Called directly with a key missing from the table, the default branch throws
  /// KeyNotFoundException.
  /// </summary>
  public string ChangeLangText(string key)
  {
    // result starts out as the key itself, so the switch matches on the key.
    string result = key;
    switch (result)
    {
      //Music
      case "Song_Info_0":
        // Song entries join two parts with a hyphen, which GetSongName splits on. Spaces around
        // the hyphen, as here, are removed there by Trim.
        result = "莫札特 - 一闪一闪亮晶晶";
        break;
      case "Song_Info_1":
        result = "贝多芬 - 小步舞曲";
        break;
      case "Song_Info_2":
        result = "詹姆斯·皮尔蓬-铃儿响叮当";
        break;
      case "Song_Info_3":
        result = "俄罗斯传统民谣-货郎";
        break;
      case "Song_Info_4":
        result = "英国民谣-变戏法";
        break;
      case "Song_Info_5":
        result = "艾尔加-爱的礼赞";
        break;
      case "Song_Info_6":
        result = "魏曼-银波";
        break;
      case "Song_Info_7":
        result = "英国民谣-亲爱的克蕾孟汀";
        break;
      case "Song_Info_8":
        result = "欧菲米亚·阿伦-筷子进行曲";
        break;
      case "Song_Info_9":
        result = "斯科特·乔普林-演艺人";
        break;
      case "Song_Info_10":
        result = "韦瓦第-四季《春》第一乐章";
        break;
      case "Song_Info_11":
        result = "美国民谣-生日快乐歌";
        break;
      case "Song_Info_12":
        result = "贝多芬-致爱丽丝";
        break;
      case "Song_Info_13":
        result = "舒伯特-鳟鱼";
        break;
      case "Song_Info_14":
        result = "柴可夫斯基-进行曲";
        break;
      case "Song_Info_15":
        result = "布拉姆斯-摇篮曲";
        break;
      case "Song_Info_16":
        result = "贝多芬-欢乐颂";
        break;
      case "Song_Info_17":
        result = "帕海贝尔-卡农";
        break;
      case "Song_Info_18":
        result = "戈塞克-加沃特";
        break;
      case "Song_Info_19":
        result = "莫扎特-土耳其进行曲";
        break;
      case "Song_Info_20":
        result = "肖邦-夜曲";
        break;
      case "Song_Info_21":
        result = "韩国民谣-阿里郎";
        break;
      case "Song_Info_22":
        result = "不详-跳蚤华尔兹";
        break;
      case "Song_Info_23":
        result = "爱尔兰民谣-当约翰尼迈步回家时";
        break;
      case "Song_Info_24":
        result = "布拉姆斯-匈牙利舞曲";
        break;
      case "Song_Info_25":
        result = "舒伯特-圣母颂";
        break;
      case "Song_Info_26":
        result = "波兰民谣-洋娃娃和小熊跳舞";
        break;
      case "Song_Info_27":
        result = "不详-洋基歌";
        break;
      case "Song_Info_28":
        result = "法国民谣-两只老虎";
        break;
      case "Song_Info_29":
        result = "意大利民谣-桑塔露琪娅";
        break;
      case "Song_Info_30":
        result = "罗伯特·伯恩斯-友谊万岁（毕业典礼）";
        break;
      case "Song_Info_31":
        result = "英国民谣-圣诞佳音";
        break;
      case "Song_Info_32":
        result = "孟德尔颂-结婚进行曲";
        break;
      case "Song_Info_33":
        result = "柴可夫斯基-俄罗斯舞曲";
        break;
      case "Song_Info_34":
        result = "尼克-邮递马车";
        break;
      case "Song_Info_35":
        result = "不详-奇异恩典";
        break;
      case "Song_Info_36":
        result = "值罗伯特·舒曼-旋律";
        break;
      case "Song_Info_37":
        result = "意大利民谣-啊，朋友再见";
        break;
      case "Song_Info_38":
        result = "奥芬巴哈-康康舞曲";
        break;
      case "Song_Info_39":
        result = "比才-哈巴涅拉舞曲";
        break;
      case "Song_Info_40":
        result = "俄罗斯民谣-卡林卡";
        break;
      case "Song_Info_41":
        result = "莱昂·耶塞尔-玩具兵进行曲";
        break;
      case "Song_Info_42":
        result = "法兰克·H·洛赛-宾果";
        break;
      case "Song_Info_43":
        result = "肯尼斯·J·阿尔福德-波基上校进行曲";
        break;
      case "Song_Info_44":
        result = "布拉姆斯-帕格尼尼主题变奏曲Op.35";
        break;
      case "Song_Info_45":
        result = "爱尔兰民谣-丹尼男孩";
        break;
      case "Song_Info_46":
        result = "洪兰坡-故乡之春";
        break;
      case "Song_Info_47":
        result = "肖邦-第19号圆舞曲";
        break;
      case "Song_Info_48":
        result = "肖邦-小狗圆舞曲";
        break;
      case "Song_Info_49":
        result = "克莱斯勒-爱之喜";
        break;
      case "Song_Info_50":
        result = "韩国民谣-三只小熊";
        break;
      case "Song_Info_51":
        result = "不详-委内瑞拉圆舞曲";
        break;
      case "Song_Info_52":
        result = "约翰·史特劳斯二世-春之声圆舞曲";
        break;
      case "Song_Info_53":
        result = "波兰民谣-粉刷匠";
        break;
      case "Song_Info_54":
        result = "约纳森-杜鹃圆舞曲";
        break;
      case "Song_Info_55":
        result = "巴哈- G弦上的咏叹调";
        break;
      case "Song_Info_56":
        result = "贝拉·巴尔托克-罗马尼亚民俗舞曲第6号";
        break;
      case "Song_Info_57":
        result = "舒伯特 - 野玫瑰";
        break;
      case "Song_Info_58":
        result = "美国民谣-噢！苏珊娜";
        break;
      case "Song_Info_59":
        result = "彻尔尼-维也纳进行曲";
        break;
      case "Song_Info_60":
        result = "柴可夫斯基-天鹅湖终曲";
        break;
      case "Song_Info_61":
        result = "苏格兰民俗乐曲-可爱的家庭";
        break;
      case "Song_Info_62":
        result = "安吉尔·维洛多-可可树";
        break;
      case "Song_Info_63":
        result = "华格纳-婚礼进行曲";
        break;
      case "Song_Info_64":
        result = "约翰·史特劳斯一世-拉德茨基进行曲";
        break;
      case "Song_Info_65":
        result = "埃里克·萨蒂-吉诺佩迪";
        break;
      case "Song_Info_66":
        result = "罗伯特·舒曼-快乐的农夫";
        break;
      case "Song_Info_67":
        result = "海登-吉普赛回旋曲";
        break;
      case "Song_Info_68":
        result = "库劳-小奏鸣曲";
        break;
      case "Song_Info_69":
        result = "比才-卡门序曲";
        break;
      case "Song_Info_70":
        result = "罗伯特·舒曼-异国和异国的人们";
        break;
      case "Song_Info_71":
        result = "法国民谣-在清澈的泉水边";
        break;
      case "Song_Info_72":
        result = "卡洛斯·葛戴尔-一步之遥";
        break;
      case "Song_Info_73":
        result = "克莱门蒂-小奏鸣曲";
        break;
      case "Song_Info_74":
        result = "莫扎特-弦乐小夜曲";
        break;
      case "Song_Info_75":
        result = "肖邦-雨滴前奏曲";
        break;
      case "Song_Info_76":
        result = "圣桑-天鹅";
        break;
      case "Song_Info_77":
        result = "斯科特·乔普林-音乐会圆舞曲";
        break;
      case "Song_Info_78":
        result = "罗西尼-威廉泰尔序曲";
        break;
      case "Song_Info_79":
        result = "德弗札克-幽默曲";
        break;
      case "Song_Info_80":
        result = "莫扎特-夜后咏叹调";
        break;
      case "Song_Info_81":
        result = "鲍凯利尼-鲍凯利尼小步舞曲";
        break;
      case "Song_Info_82":
        result = "约翰·史特劳斯二世-闲聊波尔卡";
        break;
      case "Song_Info_83":
        result = "柴可夫斯基-芦笛之舞";
        break;
      case "Song_Info_84":
        result = "肖邦-练习曲";
        break;
      case "Song_Info_85":
        result = "贝多芬-雅典的废墟";
        break;
      case "Song_Info_86":
        result = "布拉姆斯-第15号圆舞曲";
        break;
      case "Song_Info_87":
        result = "韩德尔-快乐的铁匠";
        break;
      case "Song_Info_88":
        result = "美国民谣-稻草里的火鸡";
        break;
      case "Song_Info_89":
        result = "莫扎特- C大调奏鸣曲K545";
        break;
      case "Song_Info_90":
        result = "罗伯特·舒曼-童年即景";
        break;
      case "Song_Info_91":
        result = "朱塞佩·威尔第-安魂曲，震怒之日";
        break;
      case "Song_Info_92":
        result = "柴可夫斯基-小天鹅舞曲";
        break;
      case "Song_Info_93":
        result = "波第尼-跳舞娃娃";
        break;
      case "Song_Info_94":
        result = "贝多芬-月光奏鸣曲第一乐章";
        break;
      case "Song_Info_95":
        result = "约翰·史特劳斯二世-蓝色多瑙河";
        break;
      case "Song_Info_96":
        result = "安东宁·德弗札克-来自新世界";
        break;
      case "Song_Info_97":
        result = "不详-企鹅舞";
        break;
      case "Song_Info_98":
        result = "舒伯特-军队进行曲";
        break;
      case "Song_Info_99":
        result = "莫里茨·莫什科夫斯基-火花练习曲";
        break;
      case "Song_Info_100":
        result = "贝多芬-苏格兰舞曲";
        break;
      case "Song_Info_101":
        result = "英国民谣-绿袖子";
        break;
      case "Song_Info_102":
        result = "巴哈- G大调小步舞曲";
        break;
      case "Song_Info_103":
        result = "德布西-月光";
        break;
      case "Song_Info_104":
        result = "克莱斯勒-美丽的萝丝玛琳";
        break;
      case "Song_Info_105":
        result = "西班牙民谣-蟑螂之歌";
        break;
      case "Song_Info_106":
        result = "贝多芬-六首苏格兰舞曲WoO 23";
        break;
      case "Song_Info_107":
        result = "库劳-小奏鸣曲";
        break;
      case "Song_Info_108":
        result = "葛利格-晨曲";
        break;
      case "Song_Info_109":
        result = "莫扎特- G小调第40号交响曲";
        break;
      case "Song_Info_110":
        result = "莫扎特-魔笛";
        break;
      case "Song_Info_111":
        result = "兰格-花之歌";
        break;
      case "Song_Info_112":
        result = "韩德尔- D小调组曲HWV 448";
        break;
      case "Song_Info_113":
        result = "柴可夫斯基-花之圆舞曲";
        break;
      case "Song_Info_114":
        result = "斯科特·乔普林-慢步舞";
        break;
      case "Song_Info_115":
        result = "孟德尔颂-春之歌";
        break;
      case "Song_Info_116":
        result = "萧士塔高维奇-抒情圆舞曲";
        break;
      case "Song_Info_117":
        result = "巴哈- E大调前奏曲";
        break;
      case "Song_Info_118":
        result = "柴可夫斯基-糖梅仙子之舞";
        break;
      case "Song_Info_119":
        result = "斯科特·乔普林-天生赢家";
        break;
      case "Song_Info_120":
        result = "贝多芬-六首苏格兰舞曲";
        break;
      case "Song_Info_121":
        result = "美国民谣-鲨鱼宝宝";
        break;
      case "Song_Info_122":
        result = "葛利格-安妮特拉之舞";
        break;
      case "Song_Info_123":
        result = "李希纳-舞蹈的时间";
        break;
      case "Song_Info_124":
        result = "朱利叶斯·伏契克-角斗士进场";
        break;
      case "Song_Info_125":
        result = "爱德华多·迪·卡普阿-我的太阳";
        break;
      case "Song_Info_126":
        result = "葛利格-在山魔王的宫殿";
        break;
      case "Song_Info_127":
        result = "贝多芬-月光奏鸣曲第三乐章";
        break;
      case "Song_Info_128":
        result = "格伦·米勒-有兴致";
        break;
      case "Song_Info_129":
        result = "布拉姆斯-第1号钢琴奏鸣曲";
        break;
      //--TEXT

      case "Use_HeadPhone_Desc":
        // Each text literal below replaces the table value for its key, under the same rule as the
        // song entries.
        result = "戴上耳机玩更棒哦";
        break;
      case "Banner_Share_Button_Touch":
        result = "触摸";
        break;
      case "Lobby_Tap_Recommend_List":
        result = "推荐";
        break;
      case "Lobby_Tap_Music_List":
        result = "音乐";
        break;
      case "Lobby_Tap_Popular_List":
        result = "流行";
        break;
      case "Lobby_Costumize_Tile":
        result = "装饰";
        break;
      case "Banner_Share_Desc":
        result = "谁的性格更好？";
        break;
      case "Lobby_Tap_Favorite_List":
        result = "最爱";
        break;
      case "Lobby_Tile_Select":
        result = "选择方块";
        break;
      case "Banner_Share_Game_Title":
        result = "和朋友一起玩";
        break;
      case "Lobby_Button_Daily_Spin":
        result = "每日补偿";
        break;
      case "Difficulty_Easy":
        result = "简单";
        break;
      case "Difficulty_Normal":
        result = "普通";
        break;
      case "Lobby_Song_Button_Play":
        result = "开始游戏";
        break;
      case "Will_Update":
        result = "待更新";
        break;
      case "Tile_Name_0":
        result = "白雪";
        break;
      case "Tile_Name_7":
        result = "埃利纳";
        break;
      case "Popup_Tutorial_Tile_Select_Title":
        result = "和你一起选择你的公主！";
        break;
      case "Popup_Tutorial_Tile_Select_Button_Select":
        result = "选择";
        break;
      case "Loading_Tutorial_GamePlay_1":
        result = "点击!";
        break;
      case "Loading_Tutorial_GamePlay_2":
        result = "点击并按住！";
        break;
      case "Game_Mode_Star":
        result = "经典模式";
        break;
      case "Tile_Start_Desc":
        result = "开始";
        break;
      case "Popup_GameOver_RemainScore":
        // The {0} placeholder sits inside a rich-text color tag; SetLangValueParam fills it
        // through string.Format.
        result = "为了更高等级所需分数<color=#FF4669FF>{0}</color>";
        break;
      case "Popup_GameOver_Restart_Jewel":
        result = "现在继续";
        break;
      case "Popup_GameOver_Free_Restart_Desc":
        result = "只有这次免费唷";
        break;
      case "Popup_GameResult_New_Best":
        result = "最高分数";
        break;
      case "Try_Others_Desc":
        result = "尝试其他歌曲";
        break;
      case "Popup_Daily_Spin_Title":
        result = "每日补偿";
        break;
      case "Popup_Daily_Spin_Desc":
        result = "今天获得免费奖励！";
        break;
      case "Popup_Daily_Spin_Free_Button":
        // The "\n" breaks the button label onto two lines.
        result = "免费\n挑战";
        break;
      case "Game_Mode_Crown":
        result = "快速粉色模式";
        break;
      case "Lobby_Tap_Favorite_Empty":
        result = "没有喜欢的音乐";
        break;
      case "Tile_ReStart_Desc":
        result = "重新开始";
        break;
      case "Popup_GameOver_Restart_Ad":
        result = "观看广告继续";
        break;
      case "Popup_OpenPresentBox_Desc":
        result = "点击打开";
        break;
      case "Popup_OpenPresentBox_Claim":
        result = "领取";
        break;
      case "Popup_IAP_Shop_Title":
        result = "商店";
        break;
      case "Popup_IAP_Shop_No_Ads_Title":
        result = "删除广告";
        break;
      case "Popup_IAP_Shop_No_Ads_Desc":
        result = "没有更多的广告";
        break;
      case "Free":
        result = "免费";
        break;
      case "Popup_IAP_Shop_Tap_Jewel":
        result = "宝石";
        break;
      case "Popup_IAP_Shop_Tap_Customize":
        result = "装饰";
        break;
      case "Popup_Tile_Select_Toggle_Tile":
        result = "方块系列";
        break;
      case "Popup_Tile_Select_Toggle_Custom_Tile":
        result = "我自己的方块";
        break;
      case "Popup_Tile_Select_Try_Customize":
        result = "这是你自己的公主！自定义你的方块";
        break;
      case "Popup_Warning_Cant_Select_Tile_Puzzle":
        result = "带来更多的碎片！";
        break;
      case "Popup_Warning_Title":
        result = "哎呀！";
        break;
      case "Popup_Warning_Close":
        result = "确认";
        break;
      case "Popup_Warning_Cant_Select_Tile_AD":
        result = "要使用方块，请观看广告！";
        break;
      case "Popup_Customize_Tile_Tap_Skin":
        result = "皮肤";
        break;
      case "Popup_Customize_Tile_Tap_Hair":
        result = "发型";
        break;
      case "Popup_Customize_Tile_Tap_ClothBottom":
        result = "下装";
        break;
      case "LockUI_Go_To_Shop":
        result = "买入";
        break;
      case "Popup_Customize_Item_Unlock_Desc_Purchase":
        result = "此商品只能在商店购买。";
        break;
      case "Popup_Customize_Item_Unlock_Title":
        result = "未拥有";
        break;
      case "Popup_Customize_Item_Unlock_Desc_Ads":
        result = "查看您的广告并获得一些漂亮的物品！";
        break;
      case "Popup_Common_Apply_Custom_Tile":
        result = "您想将最后更改的方块应用到游戏中吗？";
        break;
      case "Popup_Common_OK":
        result = "确认";
        break;
      case "Popup_Common_Close":
        result = "不要";
        break;
      case "Popup_Common_Quit_Game":
        result = "真的要结束游戏吗？";
        break;
      case "Difficulty_Hard":
        result = "困难";
        break;
      case "Tile_Name_1":
        result = "玫瑰";
        break;
      case "Tile_Name_2":
        result = "贝拉";
        break;
      case "Tile_Name_3":
        result = "森德拉";
        break;
      case "Tile_Name_4":
        result = "长发公主";
        break;
      case "Tile_Name_5":
        result = "魅力王子";
        break;
      case "Tile_Name_6":
        result = "亨利";
        break;
      // This key has no underscores, so GetSongInfo(129) builds "Song_Info_129" and matches the
      // case above instead. This case is reached only when this exact key is passed and is present
      // in the table.
      case "SongInfo129":
        result = "输入汉化";
        break;

      default:
        // Reached only for keys with no literal case. The indexer throws if the key is absent, and
        // GetLangValue's ContainsKey check keeps that from happening on its path.
        result = dicStringByKey[key];
        break;
    }

    return result;
  }

  /// <summary>
  ///    Set Text LanguageStringManager int Language Sheet
  /// </summary>
  /// <param name="text"></param>
  public void SetLangValue(Text text, string key)
  {
    // The font is applied first, then the looked-up string is written; a missing key shows as "Key
    // : " followed by the key.
    SetFont(text);
    text.text = GetLangValue(key);
  }

  /// <summary>
  /// Works like SetLangValue but puts param at {0}. If the key is missing, the fallback "Key : ..."
  /// has no placeholder, so param is dropped. Braces in the value that are not a valid format item
  /// make string.Format throw FormatException.
  /// </summary>
  public void SetLangValueParam(Text text, string key, string param)
  {
    SetFont(text);
    text.text = string.Format(GetLangValue(key), param);
  }

  /// <summary>
  /// Every lookup by key goes through here. A missing key is logged twice and returns "Key : " +
  /// key, so untranslated UI shows the key instead of throwing.
  /// </summary>
  public string GetLangValue(string key)
  {
    if (dicStringByKey.ContainsKey(key))
    {
      // The key is confirmed present, so ChangeLangText's default branch cannot throw here.
      return ChangeLangText(key);
    }
    else
    {
      YCoolSDK.Channel.Utils.Log("key is null : " + key);
      YCoolSDK.Channel.Utils.Log("外key值"+ key);
      return "Key : " + key;
    }
  }

  public void SetFont(Text text)
  {
    // The language is fixed, so the early return below always runs and defaultFont is not reached.
    SystemLanguage language = SystemLanguage.ChineseTraditional;

    // Japanese and ChineseTraditional return early with japaneseFont; any other language falls
    // through to defaultFont.
    switch (language)
    {
      case SystemLanguage.Japanese:
      case SystemLanguage.ChineseTraditional:
        text.font = japaneseFont;
        return;
    }

    text.font = defaultFont;
  }

  /// <summary>
  ///    Set Text Song info
  /// </summary>
  /// <param name="id"></param>
  /// <returns></returns>
  public string GetSongInfo(int id)
  {
    // Builds "Song_Info_" + id and resolves it through GetLangValue. For example, id 5 gives
    // "Song_Info_5", and id -1 gives "Song_Info_-1". An id with no row returns "Key :
    // Song_Info_5"-style text.
    StringBuilder stringBuilder = new StringBuilder();


    stringBuilder.Append("Song_Info_");
    stringBuilder.Append(id);
    return GetLangValue(stringBuilder.ToString());
  }


  public string GetSongName(int id)
  {
    // This splits on every hyphen. For example, "A - B" gives ["A ", " B"], and the second part
    // trims to "B".
    var result = GetSongInfo(id).Split(new string[] {"-"}, System.StringSplitOptions.None);
    string name = string.Empty;

    // Exactly two parts are required. A value with no hyphen, such as the "Key : ..." fallback, or
    // with more than one hyphen returns an empty string.
    if (result.Length == 2)
    {
      name = result[1].Trim();
    }

    return name;
  }

  public void SetTextString(Text text, string textString)
  {
    // For text that is already resolved: only the font is set, and no lookup is done.
    SetFont(text);
    text.text = textString;
  }

  public string GetTileName(int id)
  {
    // Builds "Tile_Name_" + id; for example, 7 gives "Tile_Name_7", which has a literal in
    // ChangeLangText.
    StringBuilder stringBuilder = new StringBuilder();
    
    
    stringBuilder.Append("Tile_Name_");
    stringBuilder.Append(id);
    return GetLangValue(stringBuilder.ToString());
  }

  /// <summary>
  /// Scans the sheet row by row instead of using dicStringByKey, because the table holds only one
  /// language. It returns the En column of the first row whose Key matches, so with duplicate keys
  /// it can read a different row than the table, which keeps the last. It returns an empty string
  /// when no row matches.
  /// </summary>
  public string GetTileEnglishName(int tileID)
  {
    for (int i = 0; i < langDatas.dataArray.Length; i++)
    {
      if (langDatas.dataArray[i].Key == "Tile_Name_" + tileID)
      {
        return langDatas.dataArray[i].En;
      }

    }
    
    return string.Empty;
  }
}
