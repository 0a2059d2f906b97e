/*
 * Serializable data types for building a texture atlas from materials: MappedTexture holds a
 * material, one texture per property and size and coordinate fields; MappedMesh holds the same
 * fields for a mesh; PropertySetting holds a per-property texture size and fill colour;
 * AtlasTexture holds the mapped textures and output textures. When the list of texture property
 * names changes, PropertySetting.RefreshArray and AtlasTexture.RefreshMappedTextures rebuild their
 * arrays in the new name order, carrying over entries whose names match. SO_AtlasedMesh stores an
 * AtlasedMesh inside a ScriptableObject asset.
 */
using UnityEngine;
using System;

namespace TextureAtlasCreator
{
    [Serializable]
    class MappedMesh
    {
        public Mesh m_Mesh;
        public Vector2 m_Coordinates = Vector2.zero;
        public float m_SizeX;
        public float m_SizeY;

        public MappedMesh(Mesh i_Mesh, Vector2 i_Coordinates, float i_SizeX, float i_SizeY)
        {
            m_Mesh = i_Mesh;
            m_Coordinates = i_Coordinates;
            m_SizeX = i_SizeX;
            m_SizeY = i_SizeY;
        }
    }

    [Serializable]
    class MappedTexture
    {
        [SerializeField]
        [HideInInspector]
        private string m_Name;
        [SerializeField]
        [ReadOnly]
        private Material m_Material;


        [ReadOnly]
        public Texture2D[] m_Texture;
        [ReadOnly]
        [HideInInspector]
        public float m_Size;
        [ReadOnly]
        public float m_SizeX;
        [ReadOnly]
        public float m_SizeY;
        [ReadOnly]
        public Vector2 m_Coordinates = Vector2.zero;

        /// <summary>
        /// The name is copied once here, so renaming the material later leaves it unchanged.
        /// </summary>
        public MappedTexture(Material mat)
        {
            m_Material = mat;
            m_Name = mat.name;
        }

        public string name
        {
            get { return m_Name; }
        }

        public Material material
        {
            get { return m_Material; }
        }
    }

    [Serializable]
    class PropertySetting
    {
        [SerializeField]
        [HideInInspector]
        private string m_Name;

        [SerializeField]
        [ReadOnly]
        public int m_TextureSizeX;
        [SerializeField]
        [ReadOnly]
        public int m_TextureSizeY;
        [SerializeField]
        public Color32 m_EmptyColor = Color.clear;

        public PropertySetting(string name)
        {
            m_Name = name;
        }

        /// <summary>
        /// Builds a new array, one entry per new name, and hands it back through ref. An entry
        /// whose name exists in the old array copies its colour and sizes, the first match winning;
        /// others keep sizes 0 and a clear colour. Example: old [A, B], new [B, C] keeps B's
        /// settings and gives C defaults.
        /// </summary>
        public static void RefreshArray(ref PropertySetting[] i_Properties, string[] i_NewPropertyNames)
        {
            PropertySetting[] tempProperties = i_Properties;
            i_Properties = new PropertySetting[i_NewPropertyNames.Length];
            for (int i = 0; i < i_NewPropertyNames.Length; i++)
            {
                i_Properties[i] = new PropertySetting(i_NewPropertyNames[i]);
                for (int j = 0; j < tempProperties.Length; j++)
                {
                    if (i_Properties[i].name == tempProperties[j].name)
                    {
                        i_Properties[i].m_EmptyColor = tempProperties[j].m_EmptyColor;
                        i_Properties[i].m_TextureSizeX = tempProperties[j].m_TextureSizeX;
                        i_Properties[i].m_TextureSizeY = tempProperties[j].m_TextureSizeY;
                        break;
                    }
                }
            }
        }

        public string name
        {
            get { return m_Name; }
        }
    }

    [Serializable]
    class AtlasTexture
    {
        internal const int MAX_TEXTURE_SIZE = 8192;
        /// <summary>
        /// Powers of two from 32 up to MAX_TEXTURE_SIZE.
        /// </summary>
        internal static readonly int[] TEXTURE_SIZE = new int[]
        {
            32, 64, 128, 256, 512, 1024, 2048, 4096, MAX_TEXTURE_SIZE
        };

        [SerializeField]
        [ReadOnly]
        public float m_CellSizeX;
        [SerializeField]
        [ReadOnly]
        public float m_CellSizeY;
        [SerializeField]
        [ReadOnly]
        public MappedTexture[] m_MappedTex;
        [SerializeField]
        [ReadOnly]
        public Texture2D[] m_Output;

        public AtlasTexture()
        {
        }

        /// <summary>
        /// MappedTexture 리프레쉬
        /// </summary>
        public void RefreshMappedTextures(PropertySetting[] i_PreviousProperties, string[] i_NewPropertyNames)
        {
            // Textures are matched by position, index k of i_PreviousProperties selecting index k
            // of each old m_Texture, so the previous properties must be the array in the order the
            // textures currently use, taken before RefreshArray replaces it.
            int newPropertyCount = i_NewPropertyNames.Length;

            for (int i = 0; i < m_MappedTex.Length; i++)
            {
                MappedTexture mappedTexture = m_MappedTex[i];

                // v1: m_Size (float) was used as square Texture size
                // v2: m_SizeX and m_SizeY (float) are used insted to be able to combine textures of different dimensions
                if (mappedTexture.m_SizeX == 0 || mappedTexture.m_SizeY == 0) {
                    // Example: a v1 entry with m_Size 512 becomes 512 by 512.
                    mappedTexture.m_SizeX = mappedTexture.m_SizeY = mappedTexture.m_Size;
                }

                Texture2D[] previousTextures = mappedTexture.m_Texture;
                mappedTexture.m_Texture = new Texture2D[newPropertyCount];
                // A new name with no match in the previous properties leaves its texture slot
                // null.
                for (int j = 0; j < newPropertyCount; j++)
                {
                    for (int k = 0; k < i_PreviousProperties.Length; k++)
                    {
                        if (i_PreviousProperties[k].name == i_NewPropertyNames[j])
                        {
                            mappedTexture.m_Texture[j] = previousTextures[k];
                            break;
                        }
                    }
                }
            }
        }
    }

    [Serializable]
    public class AtlasedMesh
    {
        public AtlasedMesh()
        {

        }
    }

    /// <summary>
    /// 메시 리스트 생성
    /// </summary>
    public class SO_AtlasedMesh : ScriptableObject
    {
        /// <summary>
        /// The wrapped AtlasedMesh is serialized as part of the asset.
        /// </summary>
        [SerializeField]
        private AtlasedMesh m_AtlasedMesh;

        public AtlasedMesh atlasedMesh
        {
            get
            {
                return m_AtlasedMesh;
            }
            set
            {
                m_AtlasedMesh = value;
            }

        }
    }
}
