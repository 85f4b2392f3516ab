/*
 * Holds the game's question tables as rows of strings, one table each for idioms, brain teasers
 * and animals. Each row starts with its number as text, and the comment above each table gives its
 * column order. A shared Instance exposes the tables. Two static arrays copy column 1 of the idiom
 * and animal tables, and getSpriteByName loads a picture from the chengyu folder of Resources.
 */
using UnityEngine;

/// <summary>
/// 题库
/// </summary>
public class Data
{
    /// <summary>
    /// Must stay above idioms and animals, because static initializers run in text order. If it
    /// moved below them, column would read a null Instance and throw. The tables themselves are
    /// instance fields, so they are filled by the constructor before Instance is assigned.
    /// </summary>
    public static Data Instance = new Data();

    //{ number, idiom, pinyin, explanation, source }
    public string[][] Array = new string[][] {
        new string[] { "1", "画蛇添足", "huà shé tiān zú", "画蛇时给蛇添上脚，比喻多此一举，反而坏事。", "《战国策·齐策二》" },
        new string[] { "2", "守株待兔", "shǒu zhū dài tù", "守着树桩等兔子撞上来，比喻死守经验，不知变通。", "《韩非子·五蠹》" },
        new string[] { "3", "亡羊补牢", "wáng yáng bǔ láo", "丢了羊再修羊圈，比喻出了差错及时补救，还不算晚。", "《战国策·楚策四》" },
        new string[] { "4", "对牛弹琴", "duì niú tán qín", "对着牛弹琴，比喻说话不看对象。", "汉·牟融《理惑论》" },
        new string[] { "5", "井底之蛙", "jǐng dǐ zhī wā", "井底的青蛙只看得见井口大的天，比喻见识狭窄的人。", "《庄子·秋水》" },
        new string[] { "6", "狐假虎威", "hú jiǎ hǔ wēi", "狐狸借老虎的威风吓唬百兽，比喻仗着别人的势力欺压人。", "《战国策·楚策一》" },
        new string[] { "7", "掩耳盗铃", "yǎn ěr dào líng", "捂住自己的耳朵去偷铃铛，比喻自己骗自己。", "《吕氏春秋·自知》" },
        new string[] { "8", "刻舟求剑", "kè zhōu qiú jiàn", "在船上刻记号去找落水的剑，比喻拘泥成法，不知变化。", "《吕氏春秋·察今》" },
    };

    //{ number, answer, explanation, question }
    public string[][] HeadArray = new string[][] {
        new string[] { "1", "圣诞老人", "他只在圣诞节那天送礼物。", "什么人一年只工作一天？" },
        new string[] { "2", "球门", "球门只有门框，没有门板。", "什么门永远关不上？" },
        new string[] { "3", "温度计", "天越热，温度计里的液柱升得越高。", "什么东西天越热爬得越高？" },
        new string[] { "4", "洞", "挖走的土越多，洞就越大。", "什么东西越挖越大？" },
        new string[] { "5", "每个月", "每个月都有第二十八天。", "一年中哪个月有二十八天？" },
        new string[] { "6", "鞋底破了", "鞋底的洞只有地面和穿鞋的人知道。", "什么事天不知地知，你不知我知？" },
        new string[] { "7", "打哈欠", "打哈欠一点力气也不用花。", "打什么东西不用花力气？" },
        new string[] { "8", "在铁轨上", "火车一直在铁轨上跑。", "火车从北京开往上海要六个小时，开了三个小时后在哪里？" },
    };

    //{ number, name, pinyin, description }
    public string[][] AnimalArray = new string[][] {
        new string[] { "1", "长颈鹿", "cháng jǐng lù", "世界上最高的动物，脖子很长，爱吃树叶。" },
        new string[] { "2", "袋鼠", "dài shǔ", "用后腿跳着走，妈妈把宝宝装在肚子上的育儿袋里。" },
        new string[] { "3", "大熊猫", "dà xióng māo", "中国特有的珍稀动物，黑白相间，爱吃竹子。" },
        new string[] { "4", "吸血蝙蝠", "xī xuè biān fú", "夜里出来活动，靠吸食动物的血为生。" },
        new string[] { "5", "丹顶鹤", "dān dǐng hè", "头顶有一块红色，腿和脖子都很长的水鸟。" },
        new string[] { "6", "金丝猴", "jīn sī hóu", "毛色金黄，生活在高山森林里的猴子。" },
        new string[] { "7", "火烈鸟", "huǒ liè niǎo", "羽毛粉红，常用一条腿站着的水鸟。" },
        new string[] { "8", "北极狐", "běi jí hú", "生活在北极，冬天长出一身白毛的狐狸。" },
    };

    //keyboard characters are drawn from these
    public static string[] idioms = column(Instance.Array, 1);
    //picture names under Resources/kantu
    public static string[] animals = column(Instance.AnimalArray, 1);

    /// <summary>
    /// Copies one column of a table into a new array of the same length, keeping row order. For
    /// Array with index 1 it gives eight idioms, the first being 画蛇添足. A row shorter than index + 1
    /// throws IndexOutOfRangeException, and an empty table gives an empty array.
    /// </summary>
    private static string[] column(string[][] table, int index)
    {
        string[] result = new string[table.Length];
        for (int i = 0; i < table.Length; i++)
        {
            result[i] = table[i][index];
        }
        return result;
    }

    /// <summary>
    /// The name is appended to the chengyu/ folder path, so it must match the picture's file name
    /// without extension. A missing asset, or one that is not a Sprite, yields null.
    /// </summary>
    public Sprite getSpriteByName(string name)
    {
        return Resources.Load("chengyu/" + name, typeof(Sprite)) as Sprite;
    }
}
