/*
 * A material loaded from a bundle carries a copy of its shader; FixLocalShaders points it back at
 * the game's own shader of the same name.
 */
using UnityEngine;

public static class MaterialExtensions
{
    public static Material FixLocalShaders(this Material material)
    {
        if (material != null && material.shader != null)
        {
            var local = Shader.Find(material.shader.name);
            if (local != null)
            {
                material.shader = local;
            }
        }
        return material;
    }
}
