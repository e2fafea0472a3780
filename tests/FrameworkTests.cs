/*
 * Tests drive framework assets built with ScriptableObject.LoadAsset, whose optional callback sets
 * fields before the test uses the asset. xUnit builds a new instance of the class for each test,
 * so the constructor calls Engine.Reset before every test.
 */
using System.Collections.Generic;
using UnityEngine;
using VerticalSys;
using VerticalSys.Localization;
using VerticalSys.MenuFlow;
using Xunit;

public class FrameworkTests
{
    public FrameworkTests() { Engine.Reset(); }

    [Fact]
    public void gameIntClampsKeepsLastValueAndResets()
    {
        // The initial value 5 sits inside the clamp range 0 to 10.
        var value = ScriptableObject.LoadAsset<GameInt>("v", v => { v.initialValue = 5; v.minClampValue = 0; v.maxClampValue = 10; });
        var seen = new List<int>();
        int calls = 0;
        System.Action<int> listener = seen.Add;
        value.register(listener);
        value.register(() => calls++);
        // 5 + 20 = 25 is clamped to 10, and lastValue keeps 5, the value before the change.
        value.changeValueBy(20);
        Assert.Equal(10, value.Value);
        Assert.Equal(5, value.lastValue);
        // Setting -3 directly is clamped as well, giving 0.
        value.Value = -3;
        Assert.Equal(0, value.Value);
        value.unregister(listener);
        // Once the int listener is unregistered, reset only reaches the parameterless listener. So
        // seen holds the two clamped values, 10 and 0, while calls counts all three changes.
        value.reset();
        Assert.Equal(5, value.Value);
        Assert.Equal(new List<int> { 10, 0 }, seen);
        Assert.Equal(3, calls);
        Assert.Equal("5", value.ToString());
    }

    [Fact]
    public void gameEventKeepsItsParameterForListeners()
    {
        var e = ScriptableObject.LoadAsset<GameEvent>("e");
        var param = ScriptableObject.LoadAsset<GameBool>("p");
        Object received = null;
        e.register(o => received = o);
        // Raise hands its parameter to each listener and keeps it in parameterObject afterwards.
        e.Raise(param);
        Assert.Same(param, received);
        Assert.Same(param, e.parameterObject);
    }

    [Fact]
    public void localizationFallsBackToTheKeyAndFollowsTheLanguage()
    {
        var manager = ScriptableObject.LoadAsset<LocalizationManager>("LocalizationManager", l =>
        {
            // Tab-separated table: the first column holds keys and each further column holds one
            // language, listed in header order.
            l.localizationFile = new TextAsset("Key\tEnglish\tFrench\nHello\tHello\tBonjour\n");
            l.changedLangEvent = ScriptableObject.LoadAsset<GameEvent>("changed");
        });
        Assert.False(Localization.Exists("Missing"));
        // An unknown key is returned as it stands, not as an empty string.
        Assert.Equal("Missing", Localization.Get("Missing"));
        manager.nextLang();
        Assert.Equal("Bonjour", Localization.Get("Hello"));
        // With two languages, a second nextLang wraps back to English.
        manager.nextLang();
        Assert.Equal("Hello", Localization.Get("Hello"));
    }

    [Fact]
    public void menuTreeStepsToTheNextSiblingAndUndoes()
    {
        var list = ScriptableObject.LoadAsset<MenuId>("list");
        var preview = ScriptableObject.LoadAsset<MenuId>("preview");
        // list and preview have no parent, so they are siblings; popup is a child of preview.
        var popup = ScriptableObject.LoadAsset<MenuId>("popup", m => m.parent = preview);
        var tree = ScriptableObject.LoadAsset<MenuTree>("tree", t => { t.root = list; t.menus.AddRange(new[] { list, preview, popup }); });
        tree.GoToNextSibling();
        Assert.Same(preview, tree.current);
        tree.GoToNextSibling();
        // On the last sibling, GoToNextSibling leaves current where it is.
        Assert.Same(preview, tree.current);
        tree.GoTo(popup);
        // A child keeps its parent menu shown.
        Assert.True(tree.isShown(preview));
        tree.Undo();
        // Two Undo calls step back through popup and preview to list.
        tree.Undo();
        Assert.Same(list, tree.current);
    }
}
