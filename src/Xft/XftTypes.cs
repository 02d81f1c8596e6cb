/*
 * Enum codes and one struct that configure effect emitters: affector kinds, emitter shapes and
 * emission modes, render and sprite modes, UV animation, color and wrap modes, and camera or sound
 * event kinds. There is no logic here. Each enum starts at 0 and counts up without gaps, and
 * EanFrame holds a rectangle as four unsigned 16-bit fields.
 */
namespace Xft
{
    public enum AFFECTORTYPE
    {
        RotateAffector = 0,
        UVAffector = 1,
        UVRotAffector = 2,
        ScaleAffector = 3,
        ColorAffector = 4,
        GravityAffector = 5,
        BombAffector = 6,
        AirFieldAffector = 7,
        JetAffector = 8,
        VortexAffector = 9,
        TurbulenceAffector = 10,
        DragAffector = 11,
        SineAffector = 12,
    }

    public enum BOMBDECAYTYPE
    {
        None = 0,
        Linear = 1,
        Exponential = 2,
    }

    public enum BOMBTYPE
    {
        Planar = 0,
        Spherical = 1,
        Cylindrical = 2,
    }

    public enum COLLITION_TYPE
    {
        Sphere = 0,
        CollisionLayer = 1,
        Plane = 2,
    }

    public enum COLOR_CHANGE_TYPE
    {
        Constant = 0,
        Gradient = 1,
    }

    /// <summary>
    /// The first three match WRAP_TYPE in name and value; CURVE = 3 has no WRAP_TYPE counterpart.
    /// </summary>
    public enum COLOR_GRADUAL_TYPE
    {
        CLAMP = 0,
        LOOP = 1,
        REVERSE = 2,
        CURVE = 3,
    }

    public enum DIRECTION_TYPE
    {
        Planar = 0,
        Cone = 1,
        Sphere = 2,
        Cylindrical = 3,
    }

    public enum EEmitWay
    {
        ByRate = 0,
        ByDistance = 1,
        ByCurve = 2,
    }

    public enum EMITTYPE
    {
        POINT = 0,
        BOX = 1,
        SPHERE = 2,
        CIRCLE = 3,
        LINE = 4,
        Mesh = 5,
    }

    /// <summary>
    /// Each field is a ushort, so positions and sizes range 0 to 65535, and the whole struct packs
    /// into 8 bytes.
    /// </summary>
    public struct EanFrame
    {
        public ushort X;
        public ushort Y;
        public ushort Width;
        public ushort Height;
    }

    public enum GAFTTYPE
    {
        Planar = 0,
        Spherical = 1,
    }

    public enum MAGTYPE
    {
        Fixed = 0,
        Curve_OBSOLETE = 1,
        Curve01 = 2,
    }

    public enum MESHEMIT_TYPE
    {
        ByVertex = 0,
        ByTriangle = 1,
    }

    /// <summary>
    /// CENTER is 0; the corners take 1 to 4 as left-up, left-bottom, right-bottom, right-up, and
    /// the edge midpoints take 5 to 8.
    /// </summary>
    public enum ORIPOINT
    {
        CENTER = 0,
        LEFT_UP = 1,
        LEFT_BOTTOM = 2,
        RIGHT_BOTTOM = 3,
        RIGHT_UP = 4,
        BOTTOM_CENTER = 5,
        TOP_CENTER = 6,
        LEFT_CENTER = 7,
        RIGHT_CENTER = 8,
    }

    public enum RENDER_TYPE
    {
        Sprite = 0,
        RibbonTrail = 1,
        Cone = 2,
        CustomMesh = 3,
        Rope = 4,
    }

    public enum RSTYPE
    {
        NONE = 0,
        SIMPLE = 1,
        CURVE = 2,
        CURVE01 = 3,
        RANDOM = 4,
    }

    public enum STYPE
    {
        BILLBOARD = 0,
        BILLBOARD_SELF = 1,
        XY = 2,
        BILLBOARD_Y = 3,
    }

    public enum UVTYPE
    {
        None = 0,
        TextureSheetAnimation = 1,
        Scroll = 2,
    }

    public enum UV_STRETCH
    {
        Vertical = 0,
        Horizontal = 1,
    }

    public enum WRAP_TYPE
    {
        CLAMP = 0,
        LOOP = 1,
        REVERSE = 2,
    }

    /// <summary>
    /// CameraShake, Sound and Light share values 0 to 2 with XftEventType, but TimeScale is 4 here
    /// and 7 there, so map between the two enums by name rather than by number.
    /// </summary>
    public enum XEventType
    {
        CameraShake = 0,
        Sound = 1,
        Light = 2,
        CameraEffect = 3,
        TimeScale = 4,
    }

    public enum XftEventType
    {
        CameraShake = 0,
        Sound = 1,
        Light = 2,
        CameraRadialBlur = 3,
        CameraGlow = 4,
        CameraRadialBlurMask = 5,
        CameraColorInverse = 6,
        TimeScale = 7,
    }
}
