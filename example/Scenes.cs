// The scenes and prefabs the scripts load, built as the scene files would hold them: only the
// objects, tags, components and inspector values that the scripts look up or need.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Components come through the GameObject constructor; SetParent with false keeps the local
        /// values, so At afterwards sets the position relative to the parent.
        /// </summary>
        static GameObject Obj(string name, GameObject parent, params Type[] types)
        {
            var g = new GameObject(name, types);
            if (parent != null) g.transform.SetParent(parent.transform, false);
            return g;
        }

        /// <summary>
        /// Puts RectTransform at the head of the component types, the same way Clone rebuilds UI
        /// objects.
        /// </summary>
        static GameObject Ui(string name, GameObject parent, params Type[] types) => Obj(name, parent, types.Prepend(typeof(RectTransform)).ToArray());

        /// <summary>
        /// Tag, Off and At return the object, so calls chain in one expression.
        /// </summary>
        static GameObject Tag(this GameObject g, string tag) { g.tag = tag; return g; }
        static GameObject Off(this GameObject g) { g.SetActive(false); return g; }
        static GameObject At(this GameObject g, float x, float y, float z) { g.transform.localPosition = new Vector3(x, y, z); return g; }
        static T C<T>(this GameObject g) => g.GetComponent<T>();

        /// <summary>
        /// Scenes, and prefabs with a path, are stored by name, so a later entry with the same name
        /// would replace an earlier one.
        /// </summary>
        public static void Register()
        {
            RegisterEventApp();
            RegisterBlockBreaker();
            RegisterShooter();
        }

        static void RegisterEventApp()
        {
            Engine.RegisterScene("Opening", () => Obj("Foo", null, typeof(Animator), typeof(FooOpScript)));
            Engine.RegisterScene("main", () =>
            {
                var canvas = Ui("Canvas", null, typeof(SceneMaster), typeof(CheckTutorial), typeof(BeginSceneTrans), typeof(CreditClk), typeof(browser));
                Ui("TitleImage", canvas, typeof(Image), typeof(TitleImageChanges));
                Ui("SearchWindow", canvas, typeof(SearchWindow)).At(400, 0, 0);
                Ui("ReturnButton", canvas);
                // The innermost call runs first, giving Tutorial, then ScrollSystem under it, then
                // EndNode under that.
                Ui("EndNode", Ui("ScrollSystem", Ui("Tutorial", canvas, typeof(NextButton))));
            });
            // Both shop lists are built alike; only the scene name differs.
            foreach (var list in new[] { "ShopList1", "ShopList2" })
                Engine.RegisterScene(list, () =>
                {
                    var canvas = Ui("Canvas", null, typeof(BeginSceneTrans));
                    Ui("TitleText", Ui("Title", canvas), typeof(Text));
                    Ui("List", canvas, typeof(SceneMaster), typeof(CSVReader), typeof(BtnGenerator));
                });
            Engine.RegisterScene("ShopIntroduction", () =>
            {
                var canvas = Ui("Canvas", null, typeof(SceneMaster), typeof(ShopIntroductionOutput), typeof(LinkPage), typeof(browser));
                Ui("TitleText", Ui("TitleBar", canvas), typeof(Text));
                var content = Ui("Content", Ui("Introduction", canvas));
                // Each of the four parts holds a child named Text, so a path of just Text matches
                // all of them, and a part's name must lead it, as in MenuText/Text.
                foreach (var part in new[] { "IntroductionText", "MenuText", "AdressText", "TELText" })
                    Ui("Text", Ui(part, content), typeof(Text));
                Ui("ShopImage", canvas, typeof(Image));
                Ui("Twitter", canvas);
                Ui("FB", canvas);
            });
            Engine.RegisterScene("menu", () => Ui("Canvas", null, typeof(menuback), typeof(CreditClk)));
            Engine.RegisterScene("credit", () => Ui("Canvas", null, typeof(menuback)));

            // A node root with Image and Text children; the root's own components come from the
            // caller.
            GameObject ShopNode(string name, params Type[] types)
            {
                var node = Ui(name, null, types);
                Ui("Image", node, typeof(Image));
                Ui("Text", node, typeof(Text));
                return node;
            }
            // These prefabs have paths, so Resources.Load can find them.
            Engine.RegisterPrefab("prefab/Node", () => ShopNode("Node", typeof(Image), typeof(Button), typeof(NodeAspectFit)));
            // VerticalNode alone has no Image or Text child.
            Engine.RegisterPrefab("prefab/VerticalNode", () => Ui("VerticalNode", null, typeof(NodeAspectFit)));
            Engine.RegisterPrefab("prefab/HorizontalNode", () => ShopNode("HorizontalNode", typeof(Image), typeof(Button)));
            Engine.RegisterPrefab("prefab/LoadUI", () =>
            {
                var load = Ui("LoadUI", null, typeof(Image));
                Ui("ProgressBar", load, typeof(Slider));
                return load;
            });
            Engine.RegisterPrefab("prefab/Panel", () => Ui("Panel", null, typeof(Image)));
        }
    }
}
