/*
 * Static helpers for a Unity game that build uGUI objects from code (buttons, panels, images,
 * texts, scrollbars and whole scroll views), convert between screen and world positions, measure
 * flat distances, capture a small PNG screenshot and test whether a pointer is over UI. The
 * builders share two static caches that map a name to a loaded sprite or font; each cache is
 * filled on the first successful lookup and reused afterwards. The position conversions and the
 * screenshot share one camera taken lazily from Camera.main. CreateUIScrollView composes the
 * smaller builders. Every builder leaves its root object at the scene root, so the caller must
 * parent it under a Canvas before it is drawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

namespace FenviTor.ArmedFlyingRobotFrog
{
    public static class Helpers
    {
        /// <summary>
        /// Maps a sprite name to the first loaded Sprite with that name. Only successful lookups
        /// are stored, so a name that is not found is searched again on every call.
        /// </summary>
        private static Dictionary<string, Sprite> defaultUnityUISprites = new Dictionary<string, Sprite>();
        /// <summary>
        /// Maps a font name to the first loaded Font with that name; it is filled the same way as
        /// the sprite cache.
        /// </summary>
        private static Dictionary<string, Font> defaultUnityUIFonts = new Dictionary<string, Font>();

        /// <summary>
        /// Camera shared by TakeScreenshot and the four position conversions. Unity's overloaded
        /// equality treats a destroyed camera as null, so once the cached camera is destroyed the
        /// next call fetches Camera.main again.
        /// </summary>
        private static Camera camera = null;

        /// <summary>
        /// Sets the normal, highlighted and selected tints to one color, so the button no longer
        /// changes tint on hover or selection; the pressed and disabled colors keep their previous
        /// values.
        /// </summary>
        public static void ChangeButtonColor(Button button, Color color)
        {
            // ColorBlock is a struct, so a copy is edited and then assigned back; assigning to a
            // field of button.colors directly would not compile.
            ColorBlock colors = button.colors;
            colors.normalColor = color;
            colors.highlightedColor = color;
            colors.selectedColor = color;
            button.colors = colors;
        }

        /// <summary>
        /// Renders the main camera once into an offscreen 320x240 texture (240x320 when portrait is
        /// true) and returns that frame as PNG bytes; the size is fixed and does not depend on the
        /// screen size.
        /// </summary>
        public static byte[] TakeScreenshot(bool portrait = false)
        {
            int width = 320;
            int height = 240;
            if (portrait)
            {
                width = 240;
                height = 320;
            }
            Rect rect = new Rect(0, 0, width, height);
            // Uses a 24-bit depth buffer so depth testing works during the offscreen render.
            RenderTexture renderTexture = new RenderTexture(width, height, 24);
            Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
            if (camera == null) //for first time
            {
                camera = Camera.main; //Camera.main is predefined in the Unity for MainCamera
            }
            // Order matters: the camera must draw into renderTexture, and renderTexture must be
            // the active target before ReadPixels, which copies from RenderTexture.active into the
            // Texture2D.
            camera.targetTexture = renderTexture;
            camera.Render();
            RenderTexture.active = renderTexture;
            screenShot.ReadPixels(rect, 0, 0);
            // Both targets are reset so the camera draws to the screen again and later reads do
            // not come from this texture.
            camera.targetTexture = null;
            RenderTexture.active = null;
            // EncodeToPNG reads the CPU-side pixels that ReadPixels just filled; the Texture2D is
            // never displayed, so no Apply call is needed first.
            byte[] bytes = screenShot.EncodeToPNG();
            // Both textures are destroyed once the bytes are read.
            UnityEngine.Object.Destroy(renderTexture);
            UnityEngine.Object.Destroy(screenShot);
            return bytes;
        }

        /// <summary>
        /// Returns the existing component of type T on the object and adds one only when none is
        /// present, so repeated calls never stack duplicates.
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T c = gameObject.GetComponent<T>();

            if (c == null)
            {
                c = gameObject.AddComponent<T>();
            }

            return c;
        }

        /// <summary>
        /// Keeps the input z on the result, so only x and y come from the camera. The camera reads
        /// the input z as a distance from itself, so with a perspective camera that z also changes
        /// the returned x and y.
        /// </summary>
        public static Vector3 ScreenToWorldPosition2D(this Vector3 screenposition)
        {
            if (camera == null)
            {
                camera = Camera.main;
            }
            var world = camera.ScreenToWorldPoint(screenposition);
            return new Vector3(world.x, world.y, screenposition.z);
        }

        /// <summary>
        /// x and y are screen pixels computed by the camera, while z is copied from the world
        /// position instead of the depth the camera computes.
        /// </summary>
        public static Vector3 WorldToScreenPosition2D(this Vector3 worldposition)
        {
            if (camera == null)
            {
                camera = Camera.main;
            }
            var screen = camera.WorldToScreenPoint(worldposition);
            return new Vector3(screen.x, screen.y, worldposition.z);
        }
        /// <summary>
        /// The Vector2 widens implicitly to a Vector3 with z 0, and the result is cut back to x and
        /// y, so no depth goes in or comes out.
        /// </summary>
        public static Vector2 ScreenToWorldPosition2D(this Vector2 screenposition)
        {
            if (camera == null)
            {
                camera = Camera.main;
            }
            return camera.ScreenToWorldPoint(screenposition);
        }

        /// <summary>
        /// Same narrowing as the other Vector2 overload: the world point enters with z 0 and the
        /// screen depth is dropped from the result.
        /// </summary>
        public static Vector2 WorldToScreenPosition2D(this Vector2 worldposition)
        {
            if (camera == null)
            {
                camera = Camera.main;
            }
            return camera.WorldToScreenPoint(worldposition);
        }

        /// <summary>
        /// Distance on the XY plane with both z values dropped; for example, (0,0,5) to (3,4,-2)
        /// gives 5, not the 3D distance.
        /// </summary>
        public static float Distance2D(this Vector3 position, Vector3 target)
        {
            return Vector3.Distance(new Vector3(position.x, position.y, 0), new Vector3(target.x, target.y, 0));
        }

        /// <summary>
        /// Both Vector2 values widen to z 0, so this is the plain 2D distance.
        /// </summary>
        public static float Distance2D(this Vector2 position, Vector2 target)
        {
            return Vector3.Distance(position, target);
        }

        /// <summary>
        /// The mixed overloads let a Vector3 and a Vector2 be compared in either order and give the
        /// same z-free result.
        /// </summary>
        public static float Distance2D(this Vector3 position, Vector2 target)
        {
            return Vector3.Distance(new Vector3(position.x, position.y, 0), target);
        }

        public static float Distance2D(this Vector2 position, Vector3 target)
        {
            return Vector3.Distance(position, new Vector3(target.x, target.y,0));
        }

        /// <summary>
        /// Builds a complete scroll view: a panel root carrying a ScrollRect, a masked viewport
        /// holding an empty Content object, and one horizontal and one vertical scrollbar. The
        /// parts are returned in a dictionary keyed by ScrollViewElementsEnum, and the caller must
        /// cast each value: content is a GameObject, scrollrect a ScrollRect, and the two bars are
        /// Scrollbar components. Scrollable children belong under content.
        /// </summary>
        public static Dictionary<ScrollViewElementsEnum,System.Object> CreateUIScrollView(UnityEngine.UIElements.ScrollViewMode scrollViewMode, string name = "Scroll View")
        {
            Dictionary<ScrollViewElementsEnum, System.Object> scrollviewDictionnary = new Dictionary<ScrollViewElementsEnum, object>();

            GameObject scrollview = CreateUIPanel(name, "Background", 1.0f);
            GameObject viewport = CreateUIScrollviewViewport(scrollViewMode, 300.0f);
            // Both bars are built whatever the mode, using the two single-axis modes because
            // CreateUIScrollbar returns null for VerticalAndHorizontal; the switch below decides
            // which axes scroll and how each bar is shown.
            GameObject horizontalScrollbar = CreateUIScrollbar(UnityEngine.UIElements.ScrollViewMode.Horizontal);
            GameObject verticalScrollbar = CreateUIScrollbar(UnityEngine.UIElements.ScrollViewMode.Vertical);

            viewport.transform.SetParent(scrollview.transform);
            horizontalScrollbar.transform.SetParent(scrollview.transform);
            verticalScrollbar.transform.SetParent(scrollview.transform);


            //Setup scrollrect
            ScrollRect scrollRect = scrollview.AddComponent<ScrollRect>();

            scrollRect.horizontalScrollbar = horizontalScrollbar.GetComponent<Scrollbar>();
            scrollRect.verticalScrollbar = verticalScrollbar.GetComponent<Scrollbar>();

            scrollRect.viewport = viewport.GetComponent<RectTransform>();

            // Content is taken as the viewport's last child. CreateUIScrollviewViewport adds
            // Content as the only child, so index 0 is picked here; adding other children to the
            // viewport before this line would change which object becomes the content.
            scrollRect.content = viewport.transform.GetChild(viewport.transform.childCount - 1).gameObject.GetComponent<RectTransform>();

            // In a single-axis mode the bar of the scrolling axis hides when it is not needed, and
            // the other bar is set to Permanent. VerticalAndHorizontal lets both bars hide and
            // give their space to the viewport. Any other value leaves the ScrollRect defaults.
            switch (scrollViewMode)
            {
                case UnityEngine.UIElements.ScrollViewMode.Horizontal:
                    scrollRect.horizontal = true;
                    scrollRect.vertical = false;
                    scrollRect.verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.Permanent;
                    scrollRect.horizontalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport;
                    break;
                case UnityEngine.UIElements.ScrollViewMode.Vertical:
                    scrollRect.horizontal = false;
                    scrollRect.vertical = true;
                    scrollRect.verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport;
                    scrollRect.horizontalScrollbarVisibility = ScrollRect.ScrollbarVisibility.Permanent;
                    break;
                case UnityEngine.UIElements.ScrollViewMode.VerticalAndHorizontal:
                    scrollRect.horizontal = true;
                    scrollRect.vertical = true;
                    scrollRect.verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport;
                    scrollRect.horizontalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport;
                    break;
            }

            // With anchors (0,0)-(1,0) from CreateUIScrollbar, an offsetMax y of 10 makes the
            // horizontal bar a strip 10 units tall across the full bottom edge.
            RectTransform horizontalScrollbarRectTransform = horizontalScrollbar.GetComponent<RectTransform>();
            horizontalScrollbarRectTransform.anchoredPosition = Vector3.zero;
            horizontalScrollbarRectTransform.offsetMin = new Vector2(0, 0);
            horizontalScrollbarRectTransform.offsetMax = new Vector2(0, 10);

            // With anchors on the right edge, an offsetMin x of -10 makes the vertical bar a strip
            // 10 units wide over the full height.
            RectTransform verticalScrollbarRectTransform = verticalScrollbar.GetComponent<RectTransform>();
            verticalScrollbarRectTransform.anchoredPosition = new Vector2(0, 0);
            verticalScrollbarRectTransform.sizeDelta = new Vector2(10, 0);
            verticalScrollbarRectTransform.offsetMin = new Vector2(-10, 0);
            verticalScrollbarRectTransform.offsetMax = new Vector2(0, 0);

            // The viewport stretches over the whole panel with a top-left pivot. sizeDelta is set
            // last, so the viewport ends up 10 units taller than the panel, with its top edge
            // fixed and its bottom edge moved down.
            scrollRect.viewport.anchorMin = Vector2.zero;
            scrollRect.viewport.anchorMax = Vector2.one;
            scrollRect.viewport.pivot = Vector2.up;
            scrollRect.viewport.anchoredPosition = Vector2.zero;
            scrollRect.viewport.offsetMin = Vector2.zero;
            scrollRect.viewport.offsetMax = Vector2.zero;
            scrollRect.viewport.sizeDelta = new Vector2(0, 10);
    

            // Content is stored as its GameObject, and the ScrollRect and both Scrollbars as
            // components.
            scrollviewDictionnary.Add(ScrollViewElementsEnum.content, scrollRect.content.gameObject);
            scrollviewDictionnary.Add(ScrollViewElementsEnum.scrollrect, scrollRect);
            scrollviewDictionnary.Add(ScrollViewElementsEnum.horizontalScrollbar, scrollRect.horizontalScrollbar);
            scrollviewDictionnary.Add(ScrollViewElementsEnum.verticalScrollbar, scrollRect.verticalScrollbar);

            return scrollviewDictionnary;
        }

        /// <summary>
        /// Builds a button with a sliced white background and, when text is non-empty, a child Text
        /// label. Returns the Button component; its gameObject is the root to parent under a
        /// Canvas.
        /// </summary>
        public static Button CreateUIButton(string name="Button", string text="Button", float width=50.0f,float height=50.0f, bool interactable =true)
        {
            
            GameObject buttongameObject = new GameObject(name);
            buttongameObject.AddComponent<CanvasRenderer>();

            RectTransform buttonRectTransform = buttongameObject.AddComponent<RectTransform>();
            buttonRectTransform.sizeDelta = new Vector2(width, height);

            Image buttonImage = buttongameObject.AddComponent<Image>();
            // Looked up by name among loaded sprites. If no sprite with that name is loaded, the
            // sprite is null and the button draws as a plain white rectangle.
            buttonImage.sprite = GetDefaultUnityUISpriteByName("UISprite");
            buttonImage.type = Image.Type.Sliced;
            buttonImage.color = Color.white;

            Button button = buttongameObject.AddComponent<Button>();

            button.targetGraphic = buttonImage;
            button.interactable = interactable;

            // Only the selected tint changes here; the other states keep the Button defaults.
            ColorBlock colors = button.colors;
            colors.selectedColor = new Color(0.8f,0.9f,0.7f);
            button.colors = colors;

            // Null or empty text skips the label entirely and leaves the button with no child.
            if (!string.IsNullOrEmpty(text))
            {
                GameObject buttonText = new GameObject("Text");
                buttonText.AddComponent<CanvasRenderer>();
                RectTransform textRectTransform = buttonText.AddComponent<RectTransform>();
                textRectTransform.anchorMin = Vector2.zero;
                textRectTransform.anchorMax = Vector2.one;
                textRectTransform.pivot = new Vector2(0.5f, 0.5f);
                textRectTransform.localScale = Vector3.one;
                Text textComponent = buttonText.AddComponent<Text>();

                textComponent.text = text;
                // Resolved by name among loaded fonts; if no font called Bangers is loaded, the
                // Text gets a null font.
                textComponent.font = GetDefaultUnityUIFontByName("Bangers");
                textComponent.alignment = TextAnchor.MiddleCenter;
                textComponent.color = Color.black;
                // Stretched anchors are set before parenting, and a sizeDelta of zero afterwards
                // makes the label fill the button's rect.
                buttonText.transform.SetParent(buttongameObject.transform);
                textRectTransform.position = Vector3.zero;
                textRectTransform.sizeDelta = Vector2.zero;
            }
            // Set last so the root keeps unit scale.
            buttonRectTransform.localScale = Vector3.one;
            return button;

        }
        /// <summary>
        /// Panel with a sliced background sprite; opacite sets only the alpha, so 0 is fully
        /// transparent and 1 is opaque. Anchors and size keep the RectTransform defaults, and the
        /// Image stays a raycast target, so it can catch clicks.
        /// </summary>
        public static GameObject CreateUIPanel(string name="Panel", string backgroundName="Background",float opacite=1.0f)
        {
            GameObject panelGameObject = new GameObject(name);
            panelGameObject.AddComponent<CanvasRenderer>();
            RectTransform rectTransform = panelGameObject.AddComponent<RectTransform>();
            Image panelImage = panelGameObject.AddComponent<Image>();
            panelImage.sprite = GetDefaultUnityUISpriteByName(backgroundName);
            panelImage.type = Image.Type.Sliced;
            panelImage.color = new Color(1.0f,1.0f,1.0f,opacite);
            rectTransform.localScale = Vector3.one;
            return panelGameObject;
        }
        /// <summary>
        /// The same panel with explicit layout. Anchors and pivot are set before position and
        /// sizeDelta so that both are applied against the final anchoring. Raycasting is off, so
        /// this panel does not block clicks on UI behind it.
        /// </summary>
        public static GameObject CreateUIPanel(Vector3 position, Vector2 sizeDelta,Vector2 minAnchor, Vector2 maxAnchor, Vector2 pivot, string name = "Panel", string backgroundName = "Background", float opacite = 1.0f)
        {
            GameObject panelGameObject = new GameObject(name);
            panelGameObject.AddComponent<CanvasRenderer>();

            RectTransform rectTransform = panelGameObject.AddComponent<RectTransform>();
            rectTransform.anchorMin = minAnchor;
            rectTransform.anchorMax = maxAnchor;
            rectTransform.pivot = pivot;

            Image panelImage = panelGameObject.AddComponent<Image>();
            panelImage.sprite = GetDefaultUnityUISpriteByName(backgroundName);
            panelImage.type = Image.Type.Sliced;
            panelImage.color = new Color(1.0f, 1.0f, 1.0f, opacite);
            panelImage.raycastTarget = false;

            rectTransform.position = position;
            rectTransform.sizeDelta = sizeDelta;
            rectTransform.localScale = Vector3.one;
            return panelGameObject;
        }

        /// <summary>
        /// Image with raycasting off; a null sprite draws a plain white rect.
        /// pixelPerUnitMultiplier changes how sliced and tiled sprites are scaled.
        /// </summary>
        public static GameObject CreateUIImage(string name = "Image", Sprite sprite = null, bool preserveAspect = true, Image.Type type = Image.Type.Simple,float pixelPerUnitMultiplier=1.0f)
        {
            GameObject imageGameObject = new GameObject(name);
            imageGameObject.AddComponent<CanvasRenderer>();
            RectTransform rectTransform = imageGameObject.AddComponent<RectTransform>();
            Image image = imageGameObject.AddComponent<Image>();
            image.sprite = sprite;
            image.type = type;
            image.preserveAspect = preserveAspect;
            image.color = new Color(1,1,1,1);
            image.raycastTarget = false;
            image.pixelsPerUnitMultiplier = pixelPerUnitMultiplier;
            rectTransform.localScale = Vector3.one;
            return imageGameObject;
        }

        /// <summary>
        /// Black text that fills its parent (anchors 0 to 1, sizeDelta zero) and is not a raycast
        /// target. By default lines wrap horizontally and are truncated vertically, so text taller
        /// than the rect is cut off.
        /// </summary>
        public static GameObject CreateUIText(string name="Text", string text="Text", string fontName= "Bangers", TextAnchor alignment= TextAnchor.MiddleCenter, int size=14, HorizontalWrapMode horizontalWrap= HorizontalWrapMode.Wrap, VerticalWrapMode verticalWrap = VerticalWrapMode.Truncate)
        {
            GameObject textGameObject = new GameObject(name);
            textGameObject.AddComponent<CanvasRenderer>();
            RectTransform rectTransform = textGameObject.AddComponent<RectTransform>();
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchorMax = Vector2.one;
            rectTransform.pivot = new Vector2(0.5f, 0.5f);
            rectTransform.localScale = Vector3.one;
            rectTransform.position = Vector3.zero;
            rectTransform.sizeDelta = Vector2.zero;

            Text textComponent = textGameObject.AddComponent<Text>();
            textComponent.text = text;
            textComponent.font = GetDefaultUnityUIFontByName(fontName);
            textComponent.alignment = alignment;
            textComponent.color = Color.black;
            textComponent.fontSize = size;
            textComponent.horizontalOverflow = horizontalWrap;
            textComponent.verticalOverflow = verticalWrap;
            textComponent.raycastTarget = false;
            return textGameObject;
        }

        

        /// <summary>
        /// Both modes build identical handles; any other mode, such as VerticalAndHorizontal,
        /// returns null.
        /// </summary>
        public static GameObject CreateUIScrollbarHandle(UnityEngine.UIElements.ScrollViewMode scrollViewMode)
        {
            GameObject handle = null;

            switch (scrollViewMode)
            {
                case UnityEngine.UIElements.ScrollViewMode.Vertical:
                    handle = new GameObject("Handle");
                    handle.AddComponent<CanvasRenderer>();
                    RectTransform handleRectTransform = handle.AddComponent<RectTransform>();
                    handleRectTransform.anchorMin = Vector2.zero;
                    handleRectTransform.anchorMax = Vector2.one;
                    handleRectTransform.pivot = new Vector2(0.5f, 0.5f);
                    handleRectTransform.localScale = Vector3.one;
                    Image handleImage = handle.AddComponent<Image>();
                    handleImage.sprite = GetDefaultUnityUISpriteByName("UISprite");
                    handleImage.type = Image.Type.Sliced;
                    handleImage.color = Color.white;
                    handleRectTransform.anchoredPosition = new Vector2(0,0);
                    // The 10-unit outward offsets balance the sliding area's 10-unit inset, so the
                    // handle spans the scrollbar's full rect until the Scrollbar repositions it
                    // along its axis.
                    handleRectTransform.offsetMin = new Vector2(-10, -10);
                    handleRectTransform.offsetMax = new Vector2(10, 10);
                    break;
                case UnityEngine.UIElements.ScrollViewMode.Horizontal:
                    handle = new GameObject("Handle");
                    handle.AddComponent<CanvasRenderer>();
                    handleRectTransform = handle.AddComponent<RectTransform>();
                    handleRectTransform.anchorMin = Vector2.zero;
                    handleRectTransform.anchorMax = Vector2.one;
                    handleRectTransform.pivot = new Vector2(0.5f, 0.5f);
                    handleRectTransform.localScale = Vector3.one;
                    handleImage = handle.AddComponent<Image>();
                    handleImage.sprite = GetDefaultUnityUISpriteByName("UISprite");
                    handleImage.type = Image.Type.Sliced;
                    handleImage.color = Color.white;
                    handleRectTransform.anchoredPosition = Vector3.zero;
                    handleRectTransform.offsetMin = new Vector2(-10, -10);
                    handleRectTransform.offsetMax = new Vector2(10, 10);
                    break;
            }

            return handle;
        }
        /// <summary>
        /// Invisible container with only a RectTransform, inset 10 units from each edge of its
        /// parent scrollbar; it bounds the range the handle moves in.
        /// </summary>
        public static GameObject CreateUIScrollbarSlidingArea()
        {
            GameObject slidingArea = new GameObject("Sliding Area");
            RectTransform slidingRectTransform = slidingArea.AddComponent<RectTransform>();
            slidingRectTransform.anchorMin = Vector2.zero;
            slidingRectTransform.anchorMax = Vector2.one;
            slidingRectTransform.pivot = new Vector2(0.5f, 0.5f);
            slidingRectTransform.localScale = Vector3.one;
            slidingRectTransform.anchoredPosition = new Vector2(0,0);
            slidingRectTransform.offsetMin = new Vector2(10, 10);
            slidingRectTransform.offsetMax = new Vector2(-10, -10);
            return slidingArea;
        }

        /// <summary>
        /// Masked viewport with a single empty Content child. The Mask clips drawing to the
        /// viewport's Image, which is white and has raycasting off.
        /// </summary>
        public static GameObject CreateUIScrollviewViewport(UnityEngine.UIElements.ScrollViewMode scrollViewMode, float contentsize = 300.0f)
        {
            GameObject viewport = new GameObject("Viewport");
            viewport.AddComponent<CanvasRenderer>();
            RectTransform viewportRectTransform = viewport.AddComponent<RectTransform>();
            viewportRectTransform.anchorMin = Vector2.zero;
            viewportRectTransform.anchorMax = Vector2.one;
            viewportRectTransform.pivot = Vector2.up;
            viewportRectTransform.localScale = Vector3.one;
            Image viewportImage = viewport.AddComponent<Image>();
            viewportImage.sprite = GetDefaultUnityUISpriteByName("UIMask");
            viewportImage.type = Image.Type.Sliced;
            viewportImage.color = Color.white;
            viewportImage.raycastTarget = false;
            Mask viewportMask = viewport.AddComponent<Mask>();


            // Content is anchored to the top edge with a top-left pivot and no graphic, so it
            // grows downward as layout gives it height. It must stay the viewport's last child for
            // CreateUIScrollView to find it.
            GameObject content = new GameObject("Content");
            RectTransform contentRectTransform = content.AddComponent<RectTransform>();

            contentRectTransform.anchorMin = Vector2.up;
            contentRectTransform.anchorMax = Vector2.one;
            contentRectTransform.pivot = Vector2.up;
            contentRectTransform.localScale = Vector3.one;



            content.transform.SetParent(viewport.transform);
            contentRectTransform.position = Vector3.zero;

            viewportRectTransform.offsetMin = new Vector2(0, 0);
            viewportRectTransform.offsetMax = new Vector2(0, 0);
            return viewport;
        }

        /// <summary>
        /// Builds a background, a sliding area and a handle; only Vertical and Horizontal produce a
        /// scrollbar, and other modes return null. A value of 1 puts the handle at the end of its
        /// track: BottomToTop makes that the top of the vertical bar, and the horizontal bar keeps
        /// the default left-to-right direction, so 1 is its right end.
        /// </summary>
        public static GameObject CreateUIScrollbar(UnityEngine.UIElements.ScrollViewMode scrollViewMode, bool interactable = true, float value= 1.0f)
        {

            GameObject scrollbar = null;

            switch (scrollViewMode)
            {
                case UnityEngine.UIElements.ScrollViewMode.Vertical:
                    scrollbar = new GameObject("Scrollbar Vertical");
                    scrollbar.AddComponent<CanvasRenderer>();
                    RectTransform scrollbarRectTransform = scrollbar.AddComponent<RectTransform>();
                    scrollbarRectTransform.anchorMin = Vector2.right;
                    scrollbarRectTransform.anchorMax = Vector2.one;
                    scrollbarRectTransform.pivot = Vector2.one;
                    scrollbarRectTransform.localScale = Vector3.one;
                    Image scrollbarImage = scrollbar.AddComponent<Image>();
                    scrollbarImage.sprite = GetDefaultUnityUISpriteByName("Background");
                    scrollbarImage.type = Image.Type.Sliced;
                    scrollbarImage.color = Color.white;
                    GameObject slidingArea = CreateUIScrollbarSlidingArea();
                    GameObject handle = CreateUIScrollbarHandle(scrollViewMode);
                    handle.transform.SetParent(slidingArea.transform);
                    slidingArea.transform.SetParent(scrollbar.transform);
                    // The component is added after the hierarchy exists so targetGraphic and
                    // handleRect can point at the handle.
                    Scrollbar scrollbarComponent = scrollbar.AddComponent<Scrollbar>();
                    scrollbarComponent.targetGraphic = handle.GetComponent<Image>();
                    scrollbarComponent.handleRect = handle.GetComponent<RectTransform>();
                    scrollbarComponent.direction = Scrollbar.Direction.BottomToTop;
                    scrollbarComponent.value = value;
                    scrollbarComponent.interactable = interactable;
                    // Anchored to the right edge, these offsets make the bar a strip 10 units
                    // wide; the sliding area and handle offsets are then applied again.
                    scrollbarRectTransform.anchoredPosition = new Vector2(0, 0);
                    scrollbarRectTransform.sizeDelta = new Vector2(10, 0);
                    scrollbarRectTransform.offsetMin = new Vector2(-10, 0);
                    scrollbarRectTransform.offsetMax = new Vector2(0, 0);
                    RectTransform slidingRectTransform = slidingArea.GetComponent<RectTransform>();
                    slidingRectTransform.anchoredPosition = new Vector2(0, 0);
                    slidingRectTransform.offsetMin = new Vector2(10, 10);
                    slidingRectTransform.offsetMax = new Vector2(-10, -10);
                    RectTransform handleRectTransform = handle.GetComponent<RectTransform>();
                    handleRectTransform.anchoredPosition = Vector3.zero;
                    handleRectTransform.offsetMin = new Vector2(-10, -10);
                    handleRectTransform.offsetMax = new Vector2(10, 10);
                    break;
                case UnityEngine.UIElements.ScrollViewMode.Horizontal:
                    scrollbar = new GameObject("Scrollbar Horizontal");
                    scrollbar.AddComponent<CanvasRenderer>();
                    scrollbarRectTransform = scrollbar.AddComponent<RectTransform>();
                    scrollbarRectTransform.anchorMin = Vector2.zero;
                    scrollbarRectTransform.anchorMax = Vector2.right;
                    scrollbarRectTransform.pivot = Vector2.zero;
                    scrollbarRectTransform.localScale = Vector3.one;
                    scrollbarImage = scrollbar.AddComponent<Image>();
                    scrollbarImage.sprite = GetDefaultUnityUISpriteByName("Background");
                    scrollbarImage.type = Image.Type.Sliced;
                    scrollbarImage.color = Color.white;
                    slidingArea = CreateUIScrollbarSlidingArea();
                    handle = CreateUIScrollbarHandle(scrollViewMode);
                    handle.transform.SetParent(slidingArea.transform);
                    slidingArea.transform.SetParent(scrollbar.transform);
                    scrollbarComponent = scrollbar.AddComponent<Scrollbar>();
                    scrollbarComponent.targetGraphic = handle.GetComponent<Image>();
                    scrollbarComponent.handleRect = handle.GetComponent<RectTransform>();
                    scrollbarComponent.value = value;
                    scrollbarComponent.interactable = interactable;
                    // Anchored to the bottom edge, these offsets make the bar a strip 10 units
                    // tall.
                    scrollbarRectTransform.anchoredPosition = Vector3.zero;
                    scrollbarRectTransform.offsetMin = new Vector2(0, 0);
                    scrollbarRectTransform.offsetMax = new Vector2(0, 10);
                    slidingRectTransform = slidingArea.GetComponent<RectTransform>();
                    slidingRectTransform.anchoredPosition = new Vector2(0,0);
                    slidingRectTransform.offsetMin = new Vector2(10, 10);
                    slidingRectTransform.offsetMax = new Vector2(-10, -10);
                    handleRectTransform = handle.GetComponent<RectTransform>();
                    handleRectTransform.anchoredPosition = Vector3.zero;
                    handleRectTransform.offsetMin = new Vector2(-10, -10);
                    handleRectTransform.offsetMax = new Vector2(10, 10);


                    break;
            }
            return scrollbar;
        }

        /// <summary>
        /// A cache hit returns at once. Otherwise every loaded Sprite is scanned, including assets
        /// not used in a scene, and the first exact, case-sensitive name match is cached and
        /// returned. If nothing matches, null is returned and nothing is cached.
        /// </summary>
        public static Sprite GetDefaultUnityUISpriteByName(string name)
        {
            Sprite sprite = null;
            if (defaultUnityUISprites != null)
            {
                if (defaultUnityUISprites.TryGetValue(name, out sprite))
                    return sprite;
            }

            foreach (Sprite unsprite in Resources.FindObjectsOfTypeAll<Sprite>())
            {
                if (unsprite.name == name)
                {
                    sprite = unsprite;
                    defaultUnityUISprites.Add(name, unsprite);
                    break;
                }
            }

            return sprite;
        }

        /// <summary>
        /// Works like the sprite lookup: a cache hit returns at once, otherwise the first loaded
        /// font with that exact name is cached and returned, and null is returned uncached when
        /// none matches.
        /// </summary>
        public static Font GetDefaultUnityUIFontByName(string name)
        {
            Font font = null;
            if (defaultUnityUIFonts != null)
            {
                if (defaultUnityUIFonts.TryGetValue(name, out font))
                    return font;
            }

            foreach (Font unfont in Resources.FindObjectsOfTypeAll<Font>())
            {
                if (unfont.name == name)
                {
                    font = unfont;
                    defaultUnityUIFonts.Add(name, unfont);
                    break;
                }
            }

            return font;
        }


        /// <summary>
        /// True when the mouse or any current touch is over a UI object hit by the EventSystem's
        /// raycasters. EventSystem.current is used directly, so the scene needs an active
        /// EventSystem.
        /// </summary>
        public static bool IsPointerOverGameObject()
        {
            //check mouse
            if (EventSystem.current.IsPointerOverGameObject())
                return true;

            //check touch
            for (int i = 0; i < Input.touchCount; ++i)
            {
                // Touches are checked by fingerId because the call without arguments covers only
                // the mouse pointer.
                if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId))

                    return true;
            }
            return false;
        }
    }
}
