// The host's part of the art: what the prefabs and scenes set in the editor that the engine stand-in's link rule
// (stubs/UnityEngine/Links.cs) can't tell. Each list of links holds as many entries as the art gives it (children
// named after the field and a number from 0); the events the editor wires to buttons and tweens; the panels and prefabs that a link points at start hidden where the
// art keeps them hidden until the game shows or copies them; the team screen's two row grids know their row and take
// dropped cards, its cards drag, its bag is tagged.
// Engine.Art runs this on every placeholder's component before the rule links the rest; Engine.ArtUnset names the
// links that the art leaves empty.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Art
{
    // Lists of links: how many entries, and the children they are (named after the field and a number by default).
    static readonly Dictionary<string, (int count, string path)> Lists = new Dictionary<string, (int, string)>
    {
        { "UiEmbattle.AttackModeSeatList", (7, null) }, { "UiEmbattle.SeatsEffect", (7, null) }, { "UiEmbattle.Guide_StepList", (5, "Guide2/Guide_Step") },
        { "CardMsLoad.Stars", (5, null) }, { "GoodItem.starList", (5, null) }, { "Task_MyMsgBox.MyMsgBoxBtn", (2, null) }, { "DropCardsManager.Cards", (6, null) }, { "DialogBox.StarList", (3, null) },
        { "FightResultBossWin.Mycards", (4, null) },
    };

    // Links that the art sets to another child than the one named after the field ("." is the object itself).
    static readonly Dictionary<string, string> Paths = new Dictionary<string, string>
    {
        { "HeroManager.MySkeletonAnimation", "Model" }, { "Chouka.CardBMasktTweenAlpha", "CardBMaskt" }, { "UISeat.BoxCollider", "." }, { "FightResultLimitWin.TeasureAniOb", "Treasure/TeasureAniOb" },
        { "PlotManagerInfinite.TeasureAniOb", "Treasure/TeasureAniOb" }, { "SkillManager.PreEffect", "PreEffect" },
    };

    // Fields, or the types of panels wherever a link points at one.
    static readonly HashSet<string> Hidden = new HashSet<string>
    {
        "UiEmbattle.PreCardItem", "Chouka.PreCardMsLoad", "Task_MyMsgBox.MyMsgBox", "PlotManagerCom.ExitButton", "SkillManager.PreEffect", "DropCardsManager.Cards",
        "FightResultBossWin.Treasure", "FightResultBossWin.ExitButton", "FightResultBossWin.Mycards", "FightResultLimitWin.Treasure", "FightResultLimitWin.ExitButton",
        "Recover", "FightResultNormalWin", "FightResultBossWin", "FightResultBossFail", "ShengJI",
    };

    // Links that the art leaves empty: null is what the code expects there (a card the team has no aid for, a
    // card's special sign, a tween or drop target that is the object itself when unset).
    static readonly HashSet<string> Empty = new HashSet<string>
    {
        "UiEmbattle.AidHero", "CardMsLoad.SpecialDes", "CardMsLoad.SpecialImage", "UIPlayTween.tweenTarget", "UIDragDropContainer.reparentTarget",
        "UIButtonColor.tweenTarget",
    };

    public static bool Unset(FieldInfo f) { return Empty.Contains(f.DeclaringType.Name + "." + f.Name); }

    public static void Set(Component c)
    {
        for (var type = c.GetType(); type != null && type.Assembly != typeof(Component).Assembly; type = type.BaseType)
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                string key = type.Name + "." + f.Name;
                (int count, string path) list;
                if (Lists.TryGetValue(key, out list) && (f.GetValue(c) == null || ((System.Collections.ICollection)f.GetValue(c)).Count == 0))
                {
                    var element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
                    var entries = Enumerable.Range(0, list.count).Select(i => Entry(c.transform.Find((list.path ?? f.Name) + i), element)).ToArray();
                    var value = f.FieldType.IsArray ? (System.Collections.IList)Array.CreateInstance(element, list.count) : (System.Collections.IList)Activator.CreateInstance(f.FieldType);
                    for (int i = 0; i < list.count; i++) if (f.FieldType.IsArray) value[i] = entries[i]; else value.Add(entries[i]);
                    if (Hidden.Contains(key)) foreach (var e in entries) (e as GameObject ?? ((Component)e).gameObject).SetActive(false);
                    f.SetValue(c, value);
                }
                if ((Hidden.Contains(key) || Hidden.Contains(f.FieldType.Name)) && f.GetValue(c) == null) c.transform.Find(f.Name).gameObject.SetActive(false);
                string path;
                if (Paths.TryGetValue(key, out path) && !(f.GetValue(c) as UnityEngine.Object)) f.SetValue(c, Entry(c.transform.Find(path), f.FieldType));
            }
        // The new shop's goods: the shop panel above them holds their GoodManager (GoodItem finds it in its parents).
        if (c is GoodItem)
            for (var p = c.transform; p.parent != null; p = p.parent)
                if (p.name == "Main_main" && p.parent.gameObject.GetComponents<GoodManager>().Length == 0) p.parent.gameObject.AddComponent<GoodManager>();
        // The store's draw tab holds the countdowns to its free draws (StoreGetCardTime, read by the draws and shown on RefTime1 and RefTime2).
        var drawTab = c is UILabel && c.name == "RefTime1" ? c.transform.parent.parent.parent.gameObject : null;
        if (drawTab != null && drawTab.GetComponents<StoreGetCardTime>().Length == 0) drawTab.AddComponent<StoreGetCardTime>();
        // The draw's reveal: a tap on the card's back flips it once its fade ends; the buttons draw again or close.
        var chouka = c as Chouka;
        if (chouka != null)
        {
            var back = c.transform.Find("CardBMaskt").gameObject;
            UIEventListener.Get(back).onClick = g => chouka.MyClick();
            EventDelegate.Add(back.GetComponent<TweenAlpha>().onFinished, chouka.OnFinishAlp);
            UIEventListener.Get(c.transform.Find("Btn1").gameObject).onClick = g => chouka.AgainBtn();
            UIEventListener.Get(c.transform.Find("Btn2").gameObject).onClick = g => chouka.CloseBtn();
        }
        // The result panels' buttons: a boss's, a timed stage's or a tower floor's treasure, and the way out of the fight (the
        // tower's goes on to the next floor).
        var bossWin = c as FightResultBossWin;
        if (bossWin != null)
        {
            UIEventListener.Get(c.transform.Find("Treasure").gameObject).onClick = g => bossWin.TreasureOnClick();
            UIEventListener.Get(c.transform.Find("ExitButton").gameObject).onClick = g => bossWin.ExitScene();
        }
        var limitWin = c as FightResultLimitWin;
        if (limitWin != null)
        {
            UIEventListener.Get(c.transform.Find("Treasure/TeasureAniOb").gameObject).onClick = g => limitWin.OnClick_Treasure();
            UIEventListener.Get(c.transform.Find("ExitButton").gameObject).onClick = g => limitWin.Exit();
        }
        var towerWin = c as PlotManagerInfinite;
        if (towerWin != null)
        {
            UIEventListener.Get(c.transform.Find("Treasure/TeasureAniOb").gameObject).onClick = g => towerWin.OnClick_Treasure();
            UIEventListener.Get(c.transform.Find("ExitButton").gameObject).onClick = g => towerWin.Exit();
        }
        if (c is FightResultBossFail)
            UIEventListener.Get(c.transform.Find("EscFightResultbtn").gameObject).onClick = g => GameObject.Find("_GameManager").GetComponent<GameManager>().ExitFightScence();
        // A stage's talk goes on at a tap on its box.
        if (c is RunDialogBox) c.gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate((MonoBehaviour)c, "DialogOnClick"));
        // The guild's create screen: the name is typed into an input over its label, and each field's label shows its hint until then.
        if (c is UILabel && c.transform.parent.parent != null && c.transform.parent.parent.name == "CreateGuild" && c.name == "Label")
        {
            ((UILabel)c).text = c.transform.parent.name == "Input_Name" ? "请输入公会名称" : "公会描述不超过15个字";
            if (c.transform.parent.gameObject.GetComponents<UIInput>().Length == 0) c.transform.parent.gameObject.AddComponent<UIInput>();
        }
        // The team screen's row grids, Row1 and Row2 (MyUiGrid counts seats from its row), each with the other; a card
        // dropped on a row is seated there.
        var grid = c as MyUiGrid;
        if (grid != null && grid.GetComponentInParent<UiEmbattle>() != null && (c.name == "Row1" || c.name == "Row2"))
        {
            grid.Row = c.name == "Row1" ? 1 : 2;
            grid.GridOhter = c.transform.parent.Find(c.name == "Row1" ? "Row2" : "Row1").GetComponent<MyUiGrid>();
            if (c.gameObject.GetComponents<UIDragDropContainer>().Length == 0) c.gameObject.AddComponent<UIDragDropContainer>().reparentTarget = c.transform;
        }
        // Its cards drag (MyDragDrop), and a card dropped out of the rows goes to the bag, the object tagged Bag.
        if (c is CardItem && c.gameObject.GetComponents<MyDragDrop>().Length == 0) c.gameObject.AddComponent<MyDragDrop>();
        if (c is UiEmbattle) c.transform.Find("Bag").tag = "Bag";
    }

    static object Entry(Transform t, Type element)
    {
        if (element == typeof(GameObject)) return t.gameObject;
        if (element == typeof(Transform)) return t;
        return t.GetComponent(element);
    }
}
