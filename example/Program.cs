// The start: plays Unity's part. It builds the app's first scene in code as its scene file would
// (the persistent UI with UiControl and UiLoader, the catalogue, the menu with its button prefab),
// registers it and the second scene of the scene list, loads the first, runs frames and clicks the
// first menu button the way the UI would.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static Text levelInfo;
    static UiButton menu;

    static void Main()
    {
        Host.AddScene(0, FirstScene);
        Host.AddScene(1, () => new GameObject("Parduotuve").AddComponent<UiKrepselis>());
        Host.Load(0);
        Host.Frames(2);

        Console.WriteLine("Menu buttons:");
        foreach (UiText button in menu.GetComponentsInChildren<UiText>())
            Console.WriteLine("  " + button.tekstas.text);

        menu.GetComponentInChildren<UiText>().LoadLevel();
        Host.Frames(2);
        Console.WriteLine("Scene " + Application.loadedLevel + ", level info: " + levelInfo.text);
    }

    static void FirstScene()
    {
        var ui = new GameObject("UI");
        var control = ui.AddComponent<UiControl>();
        control.startScena = new[] { 0, 0 };
        control.offSet = new[] { 0, 0 };
        control.scenos = new[]
        {
            new Scenos { lygis = new[] { 0, 1 }, pavadinimas = new[] { "Pradzia", "Parduotuve" }, meniu = new[] { 1, 0 } },
            new Scenos { lygis = new[] { 1 }, pavadinimas = new[] { "Parduotuve" }, meniu = new[] { 0 } },
        };
        var loader = ui.AddComponent<UiLoader>();
        levelInfo = Child<Text>(ui, "levelInfo");
        loader.levelInfo = levelInfo;
        loader.controlButton = new[] { Child<Transform>(ui, "home").gameObject, Child<Transform>(ui, "back").gameObject };

        var catalogue = new GameObject("Prekes").AddComponent<visosPrekes>();
        catalogue.setup = true;
        catalogue.notLoad = true;
        catalogue.prekesPavadinimas = new[] { "Obuolys", "Kriause" };
        catalogue.prekesAprasymas = new[] { "Raudonas", "Geltona" };
        catalogue.prekesKaina = new[] { 1.5f, 2f };

        var prefab = Host.Prefab(new GameObject("Mygtukas"));
        var label = prefab.AddComponent<UiText>();
        label.tekstas = Child<Text>(prefab, "tekstas");

        var meniu = new GameObject("Meniu").AddComponent<UiMeniu>();
        meniu.meniu = Child<Animator>(meniu.gameObject, "panel").gameObject;
        menu = Child<UiButton>(meniu.gameObject, "mygtukai");
        meniu.meniuText = menu;
        meniu.prefab = prefab;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }
}
