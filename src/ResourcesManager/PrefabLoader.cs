/*
 * Builds each UI prefab in code from a table of layout functions keyed by ID. A layout makes its
 * root inactive, adds the behaviour, then creates child text, button and sprite objects and stores
 * them in the behaviour's fields. Load then parents and positions the result and activates it
 * last, so the behaviours wake only after every field has been set. Helpers build the common
 * parts: a plain child object, a text mesh wrapped in TextContent, a button with a collider,
 * sprite and label, and a sprite with a renderer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ResourcesManager
{
    /// <summary>
    /// Builds the game's prefabs. Each layout is written here in code: the object is built inactive
    /// with its fields set, then activated, so its behaviours wake with their fields in place as
    /// they do when the engine instantiates a prefab.
    /// </summary>
    public static class PrefabLoader
    {
        /// <summary>
        /// Each value must have an entry in _layouts, because Load indexes the dictionary directly
        /// and a missing entry throws KeyNotFoundException.
        /// </summary>
        public enum ID
        {
            Dialog_Prefab,
            Button_Prefab,
            MenuTitleBar_Prefab,
            Guild_MemberList_View_Prefab,
            ScrollMenuOptionGuildMember_Prefab,
            ScrollMenuOptionRequest_Prefab,
            MenuTitleBarSize_Prefab,
            SingleButton_Prefab,
            CutsceneAnimationCanvas_Prefab,
            SoulPurchasePopUpDialog_Prefab,
        }

        /// <summary>
        /// The values are factory functions, not cached objects, so every Load builds a fresh
        /// hierarchy. The Button entry starts its object active, because _Button uses _Object
        /// rather than _Root, so Load's SetActive(true) does not change it.
        /// </summary>
        static readonly Dictionary<ID, Func<GameObject>> _layouts = new Dictionary<ID, Func<GameObject>>
        {
            { ID.Dialog_Prefab, _Dialog },
            { ID.Button_Prefab, () => _Button<Button>(null, "Button", Vector3.zero, "").gameObject },
            { ID.MenuTitleBar_Prefab, _MenuTitleBar },
            { ID.Guild_MemberList_View_Prefab, _GuildMemberListView },
            { ID.ScrollMenuOptionGuildMember_Prefab, _ScrollMenuOptionGuildMember },
            { ID.ScrollMenuOptionRequest_Prefab, _ScrollMenuOptionRequest },
            { ID.MenuTitleBarSize_Prefab, _MenuTitleBarSize },
            { ID.SingleButton_Prefab, _SingleButton },
            { ID.CutsceneAnimationCanvas_Prefab, _CutsceneAnimationCanvas },
            { ID.SoulPurchasePopUpDialog_Prefab, _SoulPurchasePopUpDialog },
        };

        /// <summary>
        /// T is looked up on the root object only, so asking for a component that sits on a child
        /// gives null. The parent is set before localPosition, so the given offset is measured from
        /// the new parent rather than from the world origin. Calling SetActive last is what wakes
        /// the layout's behaviours. Under an inactive parent the object is active itself but stays
        /// inactive in the hierarchy until that parent turns on.
        /// </summary>
        public static T Load<T>(ID id, Transform parent = null, Vector3 localPosition = default(Vector3)) where T : Component
        {
            GameObject prefab = _layouts[id]();
            prefab.transform.parent = parent;
            prefab.transform.localPosition = localPosition;
            prefab.SetActive(true);
            return prefab.GetComponent<T>();
        }

        /// <summary>
        /// Starting inactive means every behaviour added to the root or to its children is added to
        /// an object that is inactive in the hierarchy, so none of them wakes while the layout is
        /// still wiring fields.
        /// </summary>
        static GameObject _Root(string name)
        {
            var root = new GameObject(name);
            root.SetActive(false);
            return root;
        }

        /// <summary>
        /// The child itself stays active. Its activity in the hierarchy follows the root it is
        /// parented to, and a null parent leaves it at the top level.
        /// </summary>
        static GameObject _Object(string name, Transform parent, Vector3 localPosition)
        {
            var child = new GameObject(name);
            child.transform.parent = parent;
            child.transform.localPosition = localPosition;
            return child;
        }

        /// <summary>
        /// The TextMesh is created here and assigned to the TextContent by hand, and its text
        /// starts empty. The default character size is 30, and titles pass 36.
        /// </summary>
        static TextContent _Text(Transform parent, string name, Vector3 localPosition, float characterSize = 30f)
        {
            var text = _Object(name, parent, localPosition);
            text.AddComponent<MeshRenderer>();
            var textContent = text.AddComponent<TextContent>();
            textContent.textMesh = text.AddComponent<TextMesh>();
            textContent.textMesh.characterSize = characterSize;
            textContent.textMesh.text = "";
            return textContent;
        }

        /// <summary>
        /// The label child is made and given its text before the T behaviour is added, so the label
        /// already exists when the button component is attached. The label text goes through
        /// TextContent.Text.
        /// </summary>
        static T _Button<T>(Transform parent, string name, Vector3 localPosition, string label) where T : Button
        {
            var button = _Object(name, parent, localPosition);
            button.AddComponent<BoxCollider>();
            button.AddComponent<tk2dSprite>();
            _Text(button.transform, "Label", Vector3.zero).Text = label;
            return button.AddComponent<T>();
        }

        /// <summary>
        /// A MeshRenderer is added first so the sprite component has a renderer on its object.
        /// </summary>
        static T _Sprite<T>(string name, Transform parent, Vector3 localPosition) where T : tk2dBaseSprite
        {
            var sprite = _Object(name, parent, localPosition);
            sprite.AddComponent<MeshRenderer>();
            return sprite.AddComponent<T>();
        }

        static GameObject _Dialog()
        {
            var root = _Root("Dialog");
            var dialog = root.AddComponent<DialogBuilder.Dialog>();
            // Every child is placed at z -10 relative to the root. The title sits 90 units above
            // the message, and the button row sits 100 below the origin.
            dialog.title_TC = _Text(root.transform, "Title", new Vector3(0f, 150f, -10f), 36f);
            dialog.message_TC = _Text(root.transform, "Message", new Vector3(0f, 60f, -10f));
            dialog.buttonContainer_T = _Object("Buttons", root.transform, new Vector3(0f, -100f, -10f)).transform;
            return root;
        }

        static GameObject _MenuTitleBar()
        {
            var root = _Root("MenuTitleBar");
            var titleBar = root.AddComponent<MenuTitleBar>();
            titleBar.title_TC = _Text(root.transform, "Title", new Vector3(0f, 0f, -10f), 36f);
            titleBar.button = _Button<Button>(root.transform, "Button", new Vector3(220f, 0f, -10f), "");
            // The button object itself is inactive, so it stays hidden even after Load activates
            // the root.
            titleBar.button.gameObject.SetActive(false);
            return root;
        }

        static GameObject _GuildMemberListView()
        {
            var root = _Root("Guild_MemberList_View");
            var view = root.AddComponent<Guild_MemberList_View>();
            // The nested title bar comes from _MenuTitleBar as its own inactive root. It must be
            // reparented and then activated here, because Load only activates the outer root.
            // While the outer root is still inactive, turning the title bar on leaves it inactive
            // in the hierarchy, so its behaviour wakes together with the rest of the view.
            var titleBar = _MenuTitleBar();
            titleBar.transform.parent = root.transform;
            titleBar.transform.localPosition = new Vector3(0f, -50f, 0f);
            titleBar.SetActive(true);
            view.titleBar = titleBar.GetComponent<MenuTitleBar>();

            var footer = _Object("Guild_RankingList_FooterPanel", root.transform, Vector3.zero);
            view.footerPanel = footer.AddComponent<Guild_RankingList_FooterPanel>();
            view.footerPanel.rank_TC = _Text(footer.transform, "Rank", new Vector3(-200f, 0f, -10f));
            view.footerPanel.figure_TC = _Text(footer.transform, "Figure", new Vector3(0f, 0f, -10f));
            view.footerPanel.myRank_Btn = _Button<Button>(footer.transform, "MyRank", new Vector3(220f, 0f, -10f), Locale.t("LABEL_MY_RANK"));
            return root;
        }

        static GameObject _ScrollMenuOptionGuildMember()
        {
            var root = _Root("ScrollMenuOptionGuildMember");
            // The collider is added to the root ahead of the option behaviour, as the request
            // option does below. The request option has the same name and level texts but no
            // figure text.
            root.AddComponent<BoxCollider>();
            var option = root.AddComponent<ScrollMenuOptionGuildMember>();
            option.name_TC = _Text(root.transform, "Name", new Vector3(120f, -30f, -10f));
            option.level_TC = _Text(root.transform, "Level", new Vector3(120f, -70f, -10f));
            option.figure_TC = _Text(root.transform, "Figure", new Vector3(400f, -50f, -10f));
            return root;
        }

        static GameObject _ScrollMenuOptionRequest()
        {
            var root = _Root("ScrollMenuOptionRequest");
            root.AddComponent<BoxCollider>();
            var option = root.AddComponent<ScrollMenuOptionRequest>();
            option.name_TC = _Text(root.transform, "Name", new Vector3(120f, -30f, -10f));
            option.level_TC = _Text(root.transform, "Level", new Vector3(120f, -70f, -10f));
            return root;
        }

        static GameObject _MenuTitleBarSize()
        {
            var root = _Root("MenuTitleBarSize");
            var size = root.AddComponent<MenuTitleBarSize>();
            size.icon = _Object("Icon", root.transform, Vector3.zero).AddComponent<tk2dSprite>();
            size.size_TC = _Text(root.transform, "Size", new Vector3(60f, 0f, -10f));
            return root;
        }

        static GameObject _SingleButton()
        {
            // This object is built active by _Button, and its fields are assigned after the
            // SingleButton is added. GetComponentInChildren finds the label's TextContent because
            // the root has no TextContent of its own and the label child is active.
            var button = _Button<SingleButton>(null, "SingleButton", Vector3.zero, "");
            button.title_TC = button.GetComponentInChildren<TextContent>();
            button.title_TM = button.title_TC.textMesh;
            button.spriteTexture = button.GetComponent<tk2dSprite>();
            return button.gameObject;
        }

        /// <summary>
        /// The overlay fades in first (curveX), then the texts (curveY), then the button (curveZ).
        /// The text container's origin is its top left corner; the canvas sizes the rest from the
        /// message's height.
        /// </summary>
        static GameObject _CutsceneAnimationCanvas()
        {
            var root = _Root("CutsceneAnimationCanvas");
            var canvas = root.AddComponent<CutsceneAnimationCanvas>();
            // Each fade lasts 0.3 and starts 0.1 after the previous one. At time 0.2, for example,
            // curveX gives 0.2/0.3 ≈ 0.67, curveY gives (0.2−0.1)/0.3 ≈ 0.33, and curveZ still
            // gives 0.
            canvas.curveX = AnimationCurve.Linear(0f, 0f, 0.3f, 1f);
            canvas.curveY = AnimationCurve.Linear(0.1f, 0f, 0.4f, 1f);
            canvas.curveZ = AnimationCurve.Linear(0.2f, 0f, 0.5f, 1f);
            canvas.overlaySprite = _Sprite<tk2dSprite>("Overlay", root.transform, Vector3.zero).gameObject;
            canvas.lightOverlay_GO = _Sprite<tk2dSprite>("LightOverlay", root.transform, new Vector3(0f, 0f, -30f)).gameObject;
            // The light overlay starts hidden.
            canvas.lightOverlay_GO.SetActive(false);
            canvas.mainContentContainer_GO = _Object("MainContent", root.transform, new Vector3(0f, 0f, -10f));
            Transform main = canvas.mainContentContainer_GO.transform;
            canvas.animationContainer_T = _Object("Animation", main, Vector3.zero).transform;
            canvas.background01_SlicedSprite = _Sprite<tk2dSlicedSprite>("Background01", canvas.animationContainer_T, Vector3.zero);
            canvas.background02_SlicedSprite = _Sprite<tk2dSlicedSprite>("Background02", canvas.animationContainer_T, new Vector3(0f, 0f, -1f));
            // Both backgrounds are 640 wide and start with height 0. The height is set later from
            // the message.
            canvas.background01_SlicedSprite.dimensions = canvas.background02_SlicedSprite.dimensions = new Vector2(640f, 0f);
            // x −280 is half of the 560-wide collider below, so the text block spans −280 to 280
            // around the main content. The line break and the confirm button at x 280 therefore
            // sit on its centre line.
            canvas.textContentContainer_GO = _Object("TextContent", main, new Vector3(-280f, 0f, -5f));
            canvas.textContainer_Collider = canvas.textContentContainer_GO.AddComponent<BoxCollider>();
            // Height 0 is a starting value, with the height set later from the message.
            canvas.textContainer_Collider.size = new Vector3(560f, 0f, 0f);
            Transform text = canvas.textContentContainer_GO.transform;
            canvas.title_TC = _Text(text, "Title", Vector3.zero, 36f);
            canvas.lineBreak_GO = _Sprite<tk2dSprite>("LineBreak", text, new Vector3(280f, -38f, 0f)).gameObject;
            canvas.message_TC = _Text(text, "Message", new Vector3(0f, -40f, 0f), 25f);
            // This sets the message's line spacing to 2.
            canvas.message_TC.textMesh.lineSpacing = 2f;
            canvas.confirmButtonContainer_T = _Object("ConfirmButton", text, new Vector3(280f, 0f, 0f)).transform;
            return root;
        }

        static GameObject _SoulPurchasePopUpDialog()
        {
            var root = _Root("SoulPurchasePopUpDialog");
            var popUp = root.AddComponent<SoulPurchasePopUpDialog>();
            Transform t = root.transform;
            popUp.name_TC = _Text(t, "Name", new Vector3(-100f, 200f, -10f), 36f);
            popUp.closeBtn = _Button<Button>(t, "Close", new Vector3(220f, 200f, -10f), Locale.t("LABEL_CLOSE"));
            popUp.iconPosition = _Object("Icon", t, new Vector3(-200f, 100f, -10f)).transform;
            popUp.remaining_Lbl = _Text(t, "RemainingLabel", new Vector3(0f, 120f, -10f));
            popUp.remaining_TC = _Text(t, "Remaining", new Vector3(200f, 120f, -10f));
            popUp.cost_Lbl = _Text(t, "CostLabel", new Vector3(0f, 80f, -10f));
            popUp.cost_TC = _Text(t, "Cost", new Vector3(200f, 80f, -10f));
            popUp.minusBtn = _Button<Button>(t, "Minus", new Vector3(-120f, 0f, -10f), "-");
            popUp.currAmount_TC = _Text(t, "Amount", new Vector3(0f, 0f, -10f));
            popUp.plusBtn = _Button<Button>(t, "Plus", new Vector3(120f, 0f, -10f), "+");
            popUp.confirmBtn = _Button<Button>(t, "Confirm", new Vector3(0f, -120f, -10f), "");
            // The root is still inactive here, so the confirm button's label is inactive in the
            // hierarchy. The true argument is what lets the search include it, because the default
            // overload skips inactive objects.
            popUp.confirm_Lbl = popUp.confirmBtn.GetComponentInChildren<TextContent>(true);
            // Tapping the close button is registered as the overlay's action. The lambda reads
            // popUp.closeBtn only when it runs, and by then the field is already assigned.
            SoftEngine.ViewController.Overlay(root, () => popUp.closeBtn.Tap());
            return root;
        }
    }
}
