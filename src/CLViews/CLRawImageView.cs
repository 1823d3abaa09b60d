using UnityEngine;
using UnityEngine.UI;

namespace CLViews
{
    /// <summary>
    /// Thin wrapper around a RawImage, used for textures rather than sprites.
    /// </summary>
    public class CLRawImageView : CLUIComponentView
    {
        [SerializeField]
        private RawImage _rawImage;
        /// <summary> Target RawImage component. </summary>
        public RawImage rawImage
        {
            set { _rawImage = value; }
            get { return _rawImage; }
        }

        /// <summary> Called just after instantiation. </summary>
        void Awake()
        {
        }

        /// <summary> Called just before rendering for the first time after instantiation. </summary>
        void Start()
        {
        }

        /// <summary> Called once per frame. </summary>
        void Update()
        {
        }

        public override CLUIType.UIType GetUiType()
        {
            return CLUIType.UIType.CLRawImage;
        }

        /// <summary> Get currently viewed texture. </summary>
        public Texture GetMainTexture()
        {
            // mainTexture is what is drawn, which can differ from texture when none is set.
            return _rawImage.mainTexture;
        }

        /// <summary> Get currently set texture. </summary>
        public Texture GetTexture()
        {
            return _rawImage.texture;
        }

        /// <summary> Set a texture. </summary>
        public void SetTexture(Texture texture)
        {
            _rawImage.texture = texture;
        }

        /// <summary> Get texture cut rectangle. </summary>
        public Rect GetUvRect()
        {
            // UV rect in 0–1 texture space; (0, 0, 0.5, 1) shows the left half.
            return _rawImage.uvRect;
        }

        /// <summary> Set texture cut rectangle. </summary>
        public void SetUvRect(Rect rect)
        {
            _rawImage.uvRect = rect;
        }
    }
}
