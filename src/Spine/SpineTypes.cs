/*
 * Spine runtime contracts and codes: attachment kinds, texture wrap modes, a texture loader
 * interface, and a Timeline applied to a skeleton between two times.
 */
using System.Collections.Generic;

namespace Spine
{
    public enum AttachmentType
    {
        region = 0,
        boundingbox = 1,
        mesh = 2,
        skinnedmesh = 3,
    }

    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);

        void Unload(object texture);
    }

    public enum TextureWrap
    {
        MirroredRepeat = 0,
        ClampToEdge = 1,
        Repeat = 2,
    }

    public interface Timeline
    {
        void Apply(Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha);
    }
}
