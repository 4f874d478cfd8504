using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FenviTor.ArmedFlyingRobotFrog.Example
{
    /// <summary>
    /// Builds the game's scene in code, as the Unity scene holds it: one object a manager, the
    /// camera, the frog, the EventSystem, the UI and the templates the code clones. A field that
    /// names a scene object is wired to the object of that name, made on demand with the
    /// component that the field's type needs.
    /// </summary>
    public static class SceneBuilder
    {
        // The scene's managers, one object each. PowerManager stays out of the scene.
        private static readonly Type[] Managers =
        {
            typeof(SavedGameManager), typeof(AssetsLoadingHelper), typeof(LoadingScreen), typeof(LocalizationManager),
            typeof(SpriteFactory), typeof(SceneManager), typeof(UIManager), typeof(LevelSelector), typeof(StarsManager),
            typeof(MunitionsManager), typeof(StuffManager), typeof(BulleBDManager), typeof(CanvasInteractableManager),
            typeof(Deroulement),
        };

        // Fields that name another object's component rather than an object of their own.
        private static readonly Dictionary<string, string> Aliases = new Dictionary<string, string>
        {
            { "uiMessagePanelRectTransform", "uiMessagePanel" },
            { "uiTextHardcoreScoreBehindSlider_RT", "uiTextHardcoreScoreBehindSlider" },
            { "uiTextHardcoreScoreBehindSlider_surligne_RT", "uiTextHardcoreScoreBehindSlider_surligne" },
            { "uiConfirmWipeDataPanelDatatag", "uiConfirmWipeDataPanel" },
            { "uiTxtNbTotalEtoilesFitter", "uiTxtNbTotalEtoiles" },
            { "canvasMenu", "Canvas" },
            { "nuageGlidyFrog", "nuageGlidy" },
            { "bonusBarPanel", "uiBonusBarPanel" },
            { "boucheSR", "bouche" },
            { "bouche_dessusSR", "dessusBouche" },
            { "bouchedessus", "dessusBouche" },
            { "ventre_maskSR", "ventremask" },
            { "uiBtnEndLevelArsenalPanel", "uiBtnEndLevelArsenal" },
            { "uiWeaponsPanel", "uiArsenalAmmoPanel" },
            { "uiBonusesPanel", "uiArsenalBonusesPanel" },
            { "rt", "bossStarsX3" },
            { "img", "bossStarsX3" },
        };

        // The static labels of the menus: a Text under the button, with the LocalizedText key the scene gives it.
        private static readonly Dictionary<string, string> Labels = new Dictionary<string, string>
        {
            { "uiBtnReprendre", "BTN_RESUME" },
            { "uiBtnCurrentWorldTour", "BTN_WORLD_TOUR" },
            { "uiBtnNouvellePartie", "BTN_NEW_GAME" },
            { "uiBtnArsenalPanel", "BTN_ARSENAL" },
            { "uiBtnOptions", "BTN_OPTIONS" },
            { "uiBtnInfo", "BTN_INFO" },
            { "uiBtnQuitter", "BTN_QUIT" },
        };

        // The frog's parts, which move with it.
        private static readonly string[] FrogParts =
        {
            "flyingfrogSR", "bouche", "dessusBouche", "ventremask",
            "glassShield", "roueDentee", "slashTrail", "expl", "impactDeBalleDoNotUse",
        };

        // Fields the Unity scene leaves empty.
        private static readonly HashSet<string> LeftEmpty = new HashSet<string> { "camTransform" };

        private static readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();

        public static void Build()
        {
            Objects.Clear();
            EngineHost.BeginScene();

            GameObject camera = Find("Main Camera", false);
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraShake>();

            Find("Canvas", true).AddComponent<CanvasGroup>();
            Find("EventSystem", false).AddComponent<EventSystem>();

            foreach (Type manager in Managers)
            {
                Find(manager.Name, false).AddComponent(manager);
            }

            BuildFrog();
            BuildTemplates();
            // After the managers, so that the press that closes it reaches none of them.
            Find("ControlMapper", false).AddComponent<ControlMapper>();
            foreach (var label in Labels)
            {
                GameObject text = Find(label.Key + "Label", true);
                text.transform.SetParent(Find(label.Key, true).transform, false);
                text.AddComponent<Text>();
                text.AddComponent<LocalizedText>().key = label.Value;
            }
            PlaceSceneComponents();
            WireFields();
            // The life and fury bars and the bonus timers are filled as far as the code sets them.
            foreach (string bar in new[] { "BarreDeVie", "BarreDeFureur", "timerBtnBonus1", "timerBtnBonus2", "timerBtnBonus3", "timerBtnBonus4" })
            {
                Find(bar, true).GetComponent<Image>().type = Image.Type.Filled;
            }
            AddInspectorListeners();
            // Vibration is allowed until the player says otherwise.
            Find("uiBtnToggleVibration", true).GetComponent<Toggle>().isOn = true;

            EngineHost.EndScene();
        }

        private static void BuildFrog()
        {
            GameObject frog = Find("RobotFrog", false);
            frog.tag = "Player";
            frog.AddComponent<SpriteRenderer>();
            frog.AddComponent<Rigidbody2D>().isKinematic = true;
            frog.AddComponent<BoxCollider2D>();
            frog.AddComponent<RobotFrog>();
            frog.AddComponent<DetecteurBombe>();
            foreach (string part in FrogParts)
            {
                Find(part, false).transform.SetParent(frog.transform, false);
            }
            // Mouche recognises the gear wheel by this name.
            Find("roueDentee", false).name = "rouedentee";
            for (int i = 1; i <= 2; i++)
            {
                GameObject mini = Find("miniFrog" + i, false);
                mini.AddComponent<SpriteRenderer>();
                mini.AddComponent<MiniFrog>().miniFrogNumber = (short)i;
            }
        }

        private static GameObject Template(string name, string tag, params Type[] components)
        {
            GameObject go = Find(name, false);
            if (tag != null)
            {
                go.tag = tag;
            }
            foreach (Type type in components)
            {
                if (go.GetComponent(type) == null)
                {
                    go.AddComponent(type);
                }
            }
            if (go.GetComponent<Rigidbody2D>() is Rigidbody2D body)
            {
                body.isKinematic = true;
            }
            if (go.GetComponent<Collider2D>() is Collider2D collider)
            {
                collider.isTrigger = true;
            }
            return go;
        }

        /// <summary>The templates the code clones, with the components, tags and names it relies on.</summary>
        private static void BuildTemplates()
        {
            Type sr = typeof(SpriteRenderer), body = typeof(Rigidbody2D), box = typeof(BoxCollider2D);
            // Damage a hit deals: a bullet kills a small fly, the laser goes through, the flame and the gear wheel hit every third frame.
            Template("bullet", "munition", sr, body, box, typeof(Munition)).GetComponent<Munition>().Force = 10;
            Munition laser = Template("laser", "munition", typeof(LineRenderer), body, box, typeof(Munition), typeof(LaserMunition)).GetComponent<Munition>();
            laser.Force = 50;
            laser.Traverse = true;
            Munition flame = Template("flame", "munition", typeof(ParticleSystem), box, typeof(Munition)).GetComponent<Munition>();
            flame.Force = 2;
            flame.Traverse = true;
            Munition gearWheel = Template("roueDentee", null, sr, box, typeof(Munition)).GetComponent<Munition>();
            gearWheel.Force = 2;
            gearWheel.Traverse = true;
            Template("bulletDeMouche", "bulletDeMouche", sr, body, box, typeof(Munition)).GetComponent<Munition>().Force = 5;
            Template("fumeeToxique", "fumeeToxique", typeof(ParticleSystem), box);
            Template("bombe", null, sr, body, box, typeof(Bombe));
            Template("warningDeBombe", null, sr);
            Template("nuageGlidy", null, sr);
            Template("expl", null, sr, typeof(Explosion));
            for (int i = 1; i <= 3; i++)
            {
                Template("explosion" + i, null, sr).transform.SetParent(Find("expl", false).transform, false);
            }
            // The frog's own bombs have no collider: its bomb detector would take them for falling bombs.
            GameObject bomb005 = Template("bombArme005", null, sr);
            Template("bombArme005Explosion", null, sr, typeof(Explosion)).transform.SetParent(bomb005.transform, false);
            // The sticky bomb pulls the flies around it in and holds them.
            Template("bombePackante", null, sr, typeof(PointEffector2D));
            PointEffector2D glue = Find("bombePackante", false).GetComponent<PointEffector2D>();
            glue.forceMagnitude = -5f;
            glue.drag = 10f;
            Find("bombePackante", false).AddComponent<CircleCollider2D>().radius = Constantes.BOMB_RANGE_RADIUS_IN_WORLD_SIZE;
            foreach (string effect in new[] { "fumeeMoucheAbattue", "impactDeBalle", "impactDeFlammes", "impactDeLaser", "impactDeSlash", "mortDeBoss", "impactDeBalleDoNotUse", "crosshairs", "slashTrail", "fingerTouch", "glassShield" })
            {
                Template(effect, null, sr);
            }
            // The backgrounds fill the screen's width, scroll down and repeat; the upper layer moves faster.
            foreach (string layer in new[] { "background_inf", "background_sup" })
            {
                foreach (string suffix in new[] { "_SR", "_repeat_SR" })
                {
                    GameObject background = Find(layer + suffix, false);
                    // The first area's pictures, as the scene holds them.
                    background.AddComponent<SpriteRenderer>().sprite = Placeholder(layer + "_001");
                    background.AddComponent<Rigidbody2D>().isKinematic = true;
                    background.AddComponent<FullwidthSprite>();
                    background.AddComponent<ScrollingObject>().yvel = layer == "background_inf" ? -0.5f : -1f;
                    background.AddComponent<RepeatingBackground>().isRepeater = suffix == "_repeat_SR";
                }
            }
            // The info panel scrolls its text.
            Find("uiInfoPanelScrollbar", true).AddComponent<Scrollbar>();
            Find("uiInfoPanelScrollbar", true).transform.SetParent(Find("uiInfoPanel", true).transform, false);
        }

        /// <summary>The components that sit in the scene and that no code adds or calls.</summary>
        private static void PlaceSceneComponents()
        {
            for (int i = 1; i <= 7; i++)
            {
                Find("uiScoreEtoile" + i, true).AddComponent<TwinklingStar>();
            }
            Find("bossStarsX3", true).AddComponent<BossStarsX3>();
            // The bomb warning's sign blinks.
            Find("doitClignoter", false).AddComponent<SpriteRenderer>();
            Find("doitClignoter", false).transform.SetParent(Find("warningDeBombe", false).transform, false);
            Find("warningDeBombe", false).AddComponent<FaitClignoter>();
            // The tutorial's message panel opens tall or short with its caret button.
            GameObject sizeButton = Find("uiBtnTrainingMessageSize", true);
            sizeButton.transform.SetParent(Find("uiBtnTrainingMessagePanel", true).transform, false);
            sizeButton.AddComponent<Image>();
            sizeButton.AddComponent<Button>();
            Find("uiImgTrainingMessageSizeCaret", true).transform.SetParent(sizeButton.transform, false);
            Find("uiImgTrainingMessageSizeCaret", true).AddComponent<Image>();
            Find("uiTxtTrainingMessage", true).transform.SetParent(Find("uiBtnTrainingMessagePanel", true).transform, false);
            Find("uiTxtTrainingMessage", true).AddComponent<Text>();
            TwoSizedPanel panel = Find("uiBtnTrainingMessagePanel", true).AddComponent<TwoSizedPanel>();
            panel.heightMin = 60;
            panel.heightMax = 120;
            panel.dynamicHeightMax = true;
            // The colour slider of the arsenal's lab runs over its 370 colours.
            Slider slider = Find("slider", true).AddComponent<Slider>();
            slider.maxValue = 369;
            slider.wholeNumbers = true;
            Find("slider", true).AddComponent<ColorSlider>();
        }

        /// <summary>The listeners that the Unity scene sets in the inspector rather than in code.</summary>
        private static void AddInspectorListeners()
        {
            ControlMapper mapper = Find("ControlMapper", false).GetComponent<ControlMapper>();
            Find("uiBtnRewiredRemapper", true).GetComponent<Button>().onClick.AddListener(mapper.Open);
            Find("uiBtnRewiredRemapperFromTraining", true).GetComponent<Button>().onClick.AddListener(mapper.Open);
            GameObject gamepad = Find("uiGamePadPanelGamepadSubPanel", true);
            GameObject keyboard = Find("uiGamePadPanelKeyboardMouseSubPanel", true);
            Find("uiBtnToKeyboardMouseLayout", true).GetComponent<Button>().onClick.AddListener(() => { gamepad.SetActive(false); keyboard.SetActive(true); });
            Find("uiBtnToGamepadLayout", true).GetComponent<Button>().onClick.AddListener(() => { keyboard.SetActive(false); gamepad.SetActive(true); });
        }

        #region Wiring

        /// <summary>A blank picture that the scene names.</summary>
        private static Sprite Placeholder(string name)
        {
            return Sprite.Create(new Texture2D(100, 100) { name = name }, new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f));
        }

        /// <summary>The object of that name, made when missing (a UI object lives under the Canvas).</summary>
        public static GameObject Find(string name, bool ui)
        {
            GameObject go;
            if (Objects.TryGetValue(name, out go))
            {
                return go;
            }
            go = new GameObject(name);
            Objects[name] = go;
            string parentName;
            SceneLayout.Parents.TryGetValue(name, out parentName);
            if (ui)
            {
                go.AddComponent<RectTransform>();
            }
            if (name != "Canvas" && (ui || parentName != null))
            {
                go.transform.SetParent(Find(parentName ?? "Canvas", ui).transform, false);
            }
            if (SceneLayout.InactiveAtStart.Contains(name))
            {
                go.SetActive(false);
            }
            return go;
        }

        private static bool IsUi(Type type, string name)
        {
            if (typeof(Graphic).IsAssignableFrom(type) || typeof(Selectable).IsAssignableFrom(type) || type == typeof(RectTransform)
                || typeof(UnityEngine.EventSystems.UIBehaviour).IsAssignableFrom(type) || type == typeof(CanvasGroup))
            {
                return true;
            }
            return SceneLayout.UiObjects.Contains(name) || SceneLayout.Parents.ContainsKey(name) || name.StartsWith("ui");
        }

        private static IEnumerable<FieldInfo> SceneFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly == typeof(Deroulement).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static void WireFields()
        {
            var done = new HashSet<MonoBehaviour>();
            while (true)
            {
                List<MonoBehaviour> pending = Objects.Values.SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => !done.Contains(b) && b.GetType().Assembly == typeof(Deroulement).Assembly).ToList();
                if (pending.Count == 0)
                {
                    return;
                }
                foreach (MonoBehaviour behaviour in pending)
                {
                    done.Add(behaviour);
                    foreach (FieldInfo f in SceneFields(behaviour.GetType()))
                    {
                        if (!LeftEmpty.Contains(f.Name) && (UnityEngine.Object)f.GetValue(behaviour) == null)
                        {
                            f.SetValue(behaviour, Resolve(f.FieldType, f.Name));
                        }
                    }
                }
            }
        }

        private static UnityEngine.Object Resolve(Type type, string fieldName)
        {
            if (type == typeof(Sprite))
            {
                return Placeholder(fieldName);
            }
            if (type == typeof(Camera))
            {
                return Find("Main Camera", false).GetComponent<Camera>();
            }
            // A component of the game's own types, or the control mapper, that the scene has once.
            if (type.Assembly == typeof(Deroulement).Assembly || type == typeof(ControlMapper))
            {
                List<Component> existing = Objects.Values.Select(g => g.GetComponent(type)).Where(c => c != null).ToList();
                if (existing.Count == 1 && !Objects.ContainsKey(fieldName))
                {
                    return existing[0];
                }
            }
            string name;
            if (!Aliases.TryGetValue(fieldName, out name))
            {
                name = fieldName;
            }
            bool ui = IsUi(type, name);
            GameObject go = Find(name, ui);
            if (type == typeof(GameObject))
            {
                // A UI panel has its background image.
                if (ui && go.GetComponent<Graphic>() == null)
                {
                    go.AddComponent<Image>();
                }
                return go;
            }
            Component c = go.GetComponent(type);
            if (c == null)
            {
                if (typeof(Selectable).IsAssignableFrom(type) && go.GetComponent<Image>() == null)
                {
                    go.AddComponent<Image>();
                }
                c = go.AddComponent(type);
            }
            return c;
        }

        #endregion
    }
}
