/*
 * Stores a rectangular XZ grid of SFieldGridElement cells in one row-major array, together with a
 * per-axis cell size and an offset, and converts between cell indexes and positions in three
 * coordinate spaces. Cells are reached through GridLocationToIndex, which every getter, setter and
 * indexer shares, so an out-of-range location or a null array reads as
 * SFieldGridElement.InvalidElement and writes nothing. The counts and the array must stay
 * consistent (length X×Z), and every method that resizes or rotates the grid replaces all three
 * together. OverwriteField stamps another grid into this one at an anchor cell, rotated and raised
 * by whole layers, through OverrideGridElement.
 */
using System;
using UnityEngine;


public class CFieldGrid : CMonoBehaviour
{

    // Inspecor Setting:
    //---------------------------------------

    [SerializeField]
    private int m_GridXCount;
    [SerializeField]
    private int m_GridZCount;
    /// <summary>
    /// Row-major cell storage: the cell at (x, z) is at index GridXCount * z + x, so its length is
    /// expected to be GridXCount * GridZCount.
    /// </summary>
    [SerializeField]
    private SFieldGridElement[] m_aFieldElems;
    /// <summary>
    /// Added to cell positions in Local and World space, and to the base height returned by
    /// GetGridBaseHeight.
    /// </summary>
    [SerializeField]
    private Vector3 m_vFieldOffset = Vector3.zero;
    /// <summary>
    /// Size of one cell on each axis; y is also the height of one layer, used to turn a y index
    /// into a height in OverrideGridElement and CheckMaxGridYCount.
    /// </summary>
    [SerializeField]
    private Vector3 m_vGridSize = Vector3.one;


    //---------------------------------------
    // Public Types
    //---------------------------------------
    public enum ECoordSpace
    {
        /// <summary>
        /// Cell index times GridSize only, with no offset.
        /// </summary>
        LocalRaw,
        /// <summary>
        /// LocalRaw plus FieldOffset.
        /// </summary>
        Local,
        /// <summary>
        /// Local plus transform.position, shifted by half a cell in x and z so that the centre of
        /// cell (0, 0) in xz lies at position + offset; only the position is used, not the
        /// rotation.
        /// </summary>
        World
    };


    // Accessors
    //---------------------------------------
    public int GridXCount
    {
        get { return m_GridXCount; }
        set { m_GridXCount = value; }
    }

    public int GridZCount
    {
        get { return m_GridZCount; }
        set { m_GridZCount = value; }
    }

    /// <summary>
    /// Built from the two counts on every read.
    /// </summary>
    public SIVectorXZ AreaSize
    {
        get
        {
            return new SIVectorXZ(
                m_GridXCount,
                m_GridZCount
            );
        }
    }

    public Vector3 FieldOffset
    {
        get { return m_vFieldOffset; }
        set { m_vFieldOffset = value; }
    }

    public Vector3 GridSize
    {
        get { return m_vGridSize; }
        set { m_vGridSize = value; }
    }

    public SFieldGridElement[] FieldElems
    {
        get { return m_aFieldElems; }
        set { m_aFieldElems = value; }
    }

    //---------------------------------------
    // Public Methods
    //---------------------------------------
    public void SetGridCount(int i_XCount, int i_ZCount, bool i_bClear)
    {
        // Non-positive sizes empty the grid entirely: both counts become 0 and the array is
        // dropped.
        if ((i_XCount <= 0) || (i_ZCount <= 0))
        {
            m_GridXCount = 0;
            m_GridZCount = 0;
            m_aFieldElems = null;
            return;
        }

        SIVectorXZ l_Index;

        // Clearing makes a new array with every cell set to InvalidElement, not the default struct
        // value.
        if (i_bClear)
        {
            int l_iCountAll = i_XCount * i_ZCount;
            m_GridXCount = i_XCount;
            m_GridZCount = i_ZCount;
            m_aFieldElems = new SFieldGridElement[l_iCountAll];

            for (int i = 0; i < l_iCountAll; ++i)
            {
                ref SFieldGridElement l_refFieldElem = ref m_aFieldElems[i];
                l_refFieldElem = SFieldGridElement.InvalidElement;
            }
        }
        else
        {
            // Same size without clearing keeps the current array untouched.
            if ((m_GridXCount == i_XCount) && (m_GridZCount == i_ZCount))
            {
                return;
            }

            int l_iNew_XCount = i_XCount;
            int l_iNew_ZCount = i_ZCount;
            // The old cells are copied into the new array by coordinate, so the overlap keeps its
            // data and new cells get InvalidElement; e.g. growing 2×2 to 3×2 keeps (0..1, 0..1)
            // and fills (2, 0) and (2, 1) with InvalidElement.
            SFieldGridElement[] l_NewFieldElems = new SFieldGridElement[l_iNew_XCount * l_iNew_ZCount];
            for (l_Index.z = 0; l_Index.z < l_iNew_ZCount; l_Index.z++)
            {
                for (l_Index.x = 0; l_Index.x < l_iNew_XCount; l_Index.x++)
                {
                    // GetGridElement still reads the old counts and array here, which is why the
                    // fields are assigned only after the loop.
                    GetGridElement(l_Index, out l_NewFieldElems[l_iNew_XCount * l_Index.z + l_Index.x]);
                }
            }
            m_GridXCount = l_iNew_XCount;
            m_GridZCount = l_iNew_ZCount;
            m_aFieldElems = l_NewFieldElems;
        }
    }

    public bool IsValidGridLocation(SIVectorXZ i_XZ)
    {
        // Checks the counts only, not whether the array exists.
        if (
            (i_XZ.x < 0) ||
            (m_GridXCount <= i_XZ.x) ||
            (i_XZ.z < 0) ||
            (m_GridZCount <= i_XZ.z)
           )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns -1 for a null array or any coordinate outside the counts; e.g. with GridXCount 4,
    /// (1, 2) maps to index 9.
    /// </summary>
    private int GridLocationToIndex(SIVectorXZ i_XZ)
    {
        if (
            (m_aFieldElems == null) ||
            (i_XZ.x < 0) ||
            (m_GridXCount <= i_XZ.x) ||
            (i_XZ.z < 0) ||
            (m_GridZCount <= i_XZ.z)
           )
        {
            return -1;
        }

        return m_GridXCount * i_XZ.z + i_XZ.x;
    }

    /// <summary>
    /// On failure o_Elem is still assigned InvalidElement, so callers can use it without checking
    /// the result.
    /// </summary>
    public bool GetGridElement(SIVectorXZ i_XZ, out SFieldGridElement o_Elem)
    {
        int l_iIndex = GridLocationToIndex(i_XZ);
        if (l_iIndex < 0)
        {
            o_Elem = SFieldGridElement.InvalidElement;
            return false;
        }


        o_Elem = m_aFieldElems[l_iIndex];

        return true;
    }

    /// <summary>
    /// Copies the element into the array slot; returns false and changes nothing when the location
    /// is out of range.
    /// </summary>
    public bool SetGridElement(SIVectorXZ i_XZ, ref SFieldGridElement i_Elem)
    {
        int l_iIndex = GridLocationToIndex(i_XZ);
        if (l_iIndex < 0)
        {
            return false;
        }

        ref SFieldGridElement l_refDstElem = ref m_aFieldElems[l_iIndex];
        l_refDstElem = i_Elem;

        return true;
    }

    /// <summary>
    /// Out-of-range reads return InvalidElement and out-of-range writes are dropped silently, so
    /// use SetGridElement when a failed write must be known.
    /// </summary>
    public SFieldGridElement this[SIVectorXZ i_XZ]
    {
        get
        {
            int l_iIndex = GridLocationToIndex(i_XZ);
            if (0 <= l_iIndex)
            {
                return m_aFieldElems[l_iIndex];
            }
            else
            {
                return SFieldGridElement.InvalidElement;
            }
        }

        set
        {
            int l_iIndex = GridLocationToIndex(i_XZ);
            if (0 <= l_iIndex)
            {
                m_aFieldElems[l_iIndex] = value;
            }
        }
    }

    public SFieldGridElement this[int i_X, int i_Z]
    {
        get
        {
            return this[new SIVectorXZ(i_X, i_Z)];
        }
        set
        {
            this[new SIVectorXZ(i_X, i_Z)] = value;
        }
    }


    /// <summary>
    /// Overwrites every cell with a copy of the given element; an empty or unallocated grid is left
    /// as is.
    /// </summary>
    public void FillAllGridElements(ref SFieldGridElement i_Elem)
    {
        if (
            (m_aFieldElems == null) ||
            (m_GridXCount <= 0) ||
            (m_GridZCount <= 0)
           )
        {
            return;
        }

        int l_Count = m_GridXCount * m_GridZCount;
        for (int i = 0; i < l_Count; ++i)
        {
            ref SFieldGridElement l_refDstElem = ref m_aFieldElems[i];
            l_refDstElem = i_Elem;
        }
    }

    /// <summary>
    /// Returns -1 when there is no array or no enabled cell with a height above -1, so negative
    /// results mean "no height".
    /// </summary>
    public float CheckMaxHeight()
    {
        if (m_aFieldElems == null)
        {
            return -1.0f;
        }

        float l_fMaxHeight = -1.0f;

        foreach (var l_FieldElem in m_aFieldElems)
        {
            if (
                l_FieldElem.Enable &&
                (l_fMaxHeight < l_FieldElem.height)
               )
            {
                l_fMaxHeight = l_FieldElem.height;
            }
        }

        return l_fMaxHeight;
    }

    /// <summary>
    /// Number of layers needed to cover the highest enabled cell, rounded up; e.g. max height 2.5
    /// with GridSize.y 1 gives 3, and a max height of 0 gives 0.
    /// </summary>
    public int CheckMaxGridYCount()
    {
        float l_fMaxHeight = CheckMaxHeight();
        if (
            (l_fMaxHeight < 0.0f) ||
            (m_vGridSize.y <= 0.0f)
           )
        {
            return 0;
        }
        return Mathf.CeilToInt(l_fMaxHeight / m_vGridSize.y);
    }


    /// <summary>
    /// Computes the axis-aligned box of one cell by applying the spaces in order: LocalRaw, then
    /// FieldOffset for Local, then the shifted transform position for World.
    /// </summary>
    public void GetGridLocationAABB(SIVectorXYZ i_XYZ, ECoordSpace i_eSpace, out Vector3 o_vPosMin, out Vector3 o_vPosMax)
    {
        o_vPosMin.x = i_XYZ.x * m_vGridSize.x;
        o_vPosMin.y = i_XYZ.y * m_vGridSize.y;
        o_vPosMin.z = i_XYZ.z * m_vGridSize.z;
        o_vPosMax = o_vPosMin + m_vGridSize;
        if (i_eSpace == ECoordSpace.LocalRaw)
        {
            return;
        }
        o_vPosMin += m_vFieldOffset;
        o_vPosMax += m_vFieldOffset;

        if (i_eSpace == ECoordSpace.Local)
        {
            return;
        }
        // Any value other than the three spaces ends with the Local result.
        if (i_eSpace != ECoordSpace.World)
        {
            return;
        }
        Vector3 l_vCenterPos = transform.position;
        l_vCenterPos.x -= m_vGridSize.x * 0.5f;
        l_vCenterPos.z -= m_vGridSize.z * 0.5f;
        o_vPosMin += l_vCenterPos;
        o_vPosMax += l_vCenterPos;
    }


    /// <summary>
    /// Builds a new array with the counts swapped; source (x, z) goes to (z, oldXCount - 1 - x).
    /// E.g. on a 3×2 grid, (0, 0) moves to (0, 2) and (2, 1) to (1, 0) of the new 2×3 grid.
    /// </summary>
    private void RotateFieldClockwise90()
    {
        if (
            (m_aFieldElems == null) ||
            (m_GridXCount <= 0) ||
            (m_GridZCount <= 0)
           )
        {
            return;
        }

        int l_iNewGridXCount = m_GridZCount;
        int l_iNewGridZCount = m_GridXCount;
        SFieldGridElement[] l_aNewFieldElems = new SFieldGridElement[l_iNewGridXCount * l_iNewGridZCount];

        for (int l_iSrcZ = 0; l_iSrcZ < m_GridZCount; ++l_iSrcZ)
        {
            for (int l_iSrcX = 0; l_iSrcX < m_GridXCount; ++l_iSrcX)
            {
                int l_iDstX = l_iSrcZ;
                int l_iDstZ = l_iNewGridZCount - 1 - l_iSrcX;

                ref SFieldGridElement l_refDstElem = ref l_aNewFieldElems[l_iNewGridXCount * l_iDstZ + l_iDstX];
                l_refDstElem = m_aFieldElems[m_GridXCount * l_iSrcZ + l_iSrcX];
            }
        }

        m_GridXCount = l_iNewGridXCount;
        m_GridZCount = l_iNewGridZCount;
        m_aFieldElems = l_aNewFieldElems;
    }

    /// <summary>
    /// Rotates in place by swapping each cell with its point mirror (X-1-x, Z-1-z), walking rows
    /// from the front until the two walks meet. E.g. with 3×3, row 0 swaps fully with row 2, and in
    /// row 1 only (0, 1) and (2, 1) swap before (1, 1) meets itself and stops the loop.
    /// </summary>
    private void RotateFieldClockwise180()
    {
        if (
            (m_aFieldElems == null) ||
            (m_GridXCount <= 0) ||
            (m_GridZCount <= 0)
           )
        {
            return;
        }

        for (int l_iSrcZ = 0; l_iSrcZ < m_GridZCount; ++l_iSrcZ)
        {
            int l_iOtherZ = m_GridZCount - 1 - l_iSrcZ;
            if (l_iOtherZ < l_iSrcZ)
            {
                break;
            }

            bool l_bOuter = false;
            for (int l_iSrcX = 0; l_iSrcX < m_GridXCount; ++l_iSrcX)
            {
                int l_iOtherX = m_GridXCount - 1 - l_iSrcX;
                if (
                    (l_iOtherZ <= l_iSrcZ) &&
                    (l_iOtherX <= l_iSrcX)
                   )
                {
                    l_bOuter = true;
                    break;
                }

                ref SFieldGridElement l_refSrcElem = ref m_aFieldElems[m_GridXCount * l_iSrcZ + l_iSrcX];
                ref SFieldGridElement l_refOtherElem = ref m_aFieldElems[m_GridXCount * l_iOtherZ + l_iOtherX];

                SFieldGridElement l_TempElem = l_refSrcElem;
                l_refSrcElem = l_refOtherElem;
                l_refOtherElem = l_TempElem;
            }
            if (l_bOuter)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 270 degrees is done as 90 followed by 180, so it reallocates once and then swaps in place.
    /// </summary>
    public void RotateField(EFieldRotation i_eRot)
    {
        if (i_eRot == EFieldRotation.None)
        {
            return;
        }

        if (
            (i_eRot == EFieldRotation.Clockwise90) ||
            (i_eRot == EFieldRotation.Clockwise270)
           )
        {
            RotateFieldClockwise90();
        }

        if (
            (i_eRot == EFieldRotation.Clockwise180) ||
            (i_eRot == EFieldRotation.Clockwise270)
           )
        {
            RotateFieldClockwise180();
        }
    }

    /// <summary>
    /// Writes the source element into the destination cell with its height raised by i_SrcLocY
    /// layers; e.g. GridSize.y 2, layer 3 and height 0.5 give 6.5. Returns false if the source is
    /// disabled under the enable check, or if the height check finds the destination strictly
    /// higher.
    /// </summary>
    private bool OverrideGridElement(SIVectorXZ i_DstXZ, ref SFieldGridElement i_SrcElem, int i_SrcLocY, bool i_bEnableCheck, bool i_bHeightCheck)
    {
        if (
            i_bEnableCheck &&
            !i_SrcElem.Enable
           )
        {
            return false;
        }

        {
            Vector3 l_vGridSize = GridSize;
            float l_fSrcHeightOffset = l_vGridSize.y * i_SrcLocY;
            float l_fSrcHeight = l_fSrcHeightOffset + i_SrcElem.height;

            if (i_bHeightCheck)
            {
                SFieldGridElement l_DstElem = this[i_DstXZ];
                if (l_fSrcHeight < l_DstElem.height)
                {
                    return false;
                }
            }
            {
                SFieldGridElement l_DstElem = i_SrcElem;
                l_DstElem.height = l_fSrcHeight;
                // Goes through the indexer, so a destination outside the grid is dropped without
                // changing the return value.
                this[i_DstXZ] = l_DstElem;
            }
        }

        return true;
    }


    /// <summary>
    /// Returns false only for a missing source grid or an unallocated destination; per-cell results
    /// are ignored and source cells landing outside this grid are skipped. i_XYZ is where source
    /// cell (0, 0) lands, and each rotated case places cells in the same orientation RotateField
    /// would give, with each element also rotated through its own Rotate.
    /// </summary>
    public bool OverwriteField(CFieldGrid i_Field, EFieldRotation i_eRot, SIVectorXYZ i_XYZ, bool i_bEnableOnly, bool i_bHeightCheck)
    {
        if (
            (i_Field == null) ||
            (m_aFieldElems == null)
           )
        {
            return false;
        }

        switch (i_eRot)
        {
            case EFieldRotation.None:
                {
                    for (int iSrcZ = 0; iSrcZ < i_Field.GridZCount; ++iSrcZ)
                    {
                        int iDstZ = i_XYZ.z + iSrcZ;
                        if ((iDstZ < 0) || (m_GridZCount <= iDstZ))
                        {
                            continue;
                        }

                        for (int iSrcX = 0; iSrcX < i_Field.GridXCount; ++iSrcX)
                        {
                            int iDstX = i_XYZ.x + iSrcX;
                            if ((iDstX < 0) || (m_GridXCount <= iDstX))
                            {
                                continue;
                            }

                            SFieldGridElement l_SrcElem = i_Field[iSrcX, iSrcZ];
                            OverrideGridElement(new SIVectorXZ(iDstX, iDstZ), ref l_SrcElem, i_XYZ.y, i_bEnableOnly, i_bHeightCheck);
                        }
                    }

                    break;
                }
            case EFieldRotation.Clockwise90:
                {
                    // Clockwise 90: the source z axis runs along +x and the source x axis along
                    // -z; e.g. anchor (5, 5) puts source (2, 1) at (6, 3).
                    for (int iSrcZ = 0; iSrcZ < i_Field.GridZCount; ++iSrcZ)
                    {
                        int iDstX = i_XYZ.x + iSrcZ;
                        if ((iDstX < 0) || (m_GridXCount <= iDstX))
                        {
                            continue;
                        }

                        for (int iSrcX = 0; iSrcX < i_Field.GridXCount; ++iSrcX)
                        {
                            int iDstZ = i_XYZ.z - iSrcX;
                            if ((iDstZ < 0) || (m_GridZCount <= iDstZ))
                            {
                                continue;
                            }

                            SFieldGridElement l_SrcElem = i_Field[iSrcX, iSrcZ];
                            l_SrcElem.Rotate(i_eRot);
                            OverrideGridElement(new SIVectorXZ(iDstX, iDstZ), ref l_SrcElem, i_XYZ.y, i_bEnableOnly, i_bHeightCheck);
                        }
                    }

                    break;
                }
            case EFieldRotation.Clockwise180:
                {
                    // Clockwise 180: both source axes run backwards from the anchor, so source (2,
                    // 1) with anchor (5, 5) lands at (3, 4).
                    for (int iSrcZ = 0; iSrcZ < i_Field.GridZCount; ++iSrcZ)
                    {
                        int iDstZ = i_XYZ.z - iSrcZ;
                        if ((iDstZ < 0) || (m_GridZCount <= iDstZ))
                        {
                            continue;
                        }

                        for (int iSrcX = 0; iSrcX < i_Field.GridXCount; ++iSrcX)
                        {
                            int iDstX = i_XYZ.x - iSrcX;
                            if ((iDstX < 0) || (m_GridXCount <= iDstX))
                            {
                                continue;
                            }

                            SFieldGridElement l_SrcElem = i_Field[iSrcX, iSrcZ];
                            l_SrcElem.Rotate(i_eRot);
                            OverrideGridElement(new SIVectorXZ(iDstX, iDstZ), ref l_SrcElem, i_XYZ.y, i_bEnableOnly, i_bHeightCheck);
                        }
                    }

                    break;
                }
            case EFieldRotation.Clockwise270:
                {
                    // Clockwise 270: the source z axis runs along -x and the source x axis along
                    // +z; source (2, 1) with anchor (5, 5) lands at (4, 7).
                    for (int iSrcZ = 0; iSrcZ < i_Field.GridZCount; ++iSrcZ)
                    {
                        int iDstX = i_XYZ.x - iSrcZ;
                        if ((iDstX < 0) || (m_GridXCount <= iDstX))
                        {
                            continue;
                        }

                        for (int iSrcX = 0; iSrcX < i_Field.GridXCount; ++iSrcX)
                        {
                            int iDstZ = i_XYZ.z + iSrcX;
                            if ((iDstZ < 0) || (m_GridZCount <= iDstZ))
                            {
                                continue;
                            }

                            SFieldGridElement l_SrcElem = i_Field[iSrcX, iSrcZ];
                            l_SrcElem.Rotate(i_eRot);
                            OverrideGridElement(new SIVectorXZ(iDstX, iDstZ), ref l_SrcElem, i_XYZ.y, i_bEnableOnly, i_bHeightCheck);
                        }
                    }

                    break;
                }
        }

        return true;
    }

    /// <summary>
    /// Snaps a direction to the nearest of the four grid axes in the xz plane by comparing its
    /// components along right and forward; in World space those axes are the inverse of the
    /// transform rotation applied to world right and forward.
    /// </summary>
    public Vector3 AlignToGridAxis(Vector3 i_vVec, ECoordSpace i_eSpace)
    {
        Vector3 l_RightDir = Vector3.right;
        Vector3 l_ForwardDir = Vector3.forward;
        if (i_eSpace == ECoordSpace.World)
        {
            Quaternion l_InvQuaternion = Quaternion.Inverse(transform.rotation);
            l_RightDir = l_InvQuaternion * l_RightDir;
            l_ForwardDir = l_InvQuaternion * l_ForwardDir;
        }
        i_vVec.Normalize();
        float x = Vector3.Dot(i_vVec, l_RightDir);
        float z = Vector3.Dot(i_vVec, l_ForwardDir);
        // Ties go to the x axis; e.g. (1, 0, 1) returns right.
        if ((0.0f < x) && (0.0f < z))
        {
            if (z <= x)
            {
                return l_RightDir;
            }
            else
            {
                return l_ForwardDir;
            }
        }
        if ((0.0f < x) && (z <= 0.0f))
        {
            if (-z <= x)
            {
                return l_RightDir;
            }
            else
            {
                return -l_ForwardDir;
            }
        }
        if ((x <= 0.0f) && (z < 0.0f))
        {
            if (-z <= -x)
            {
                return -l_RightDir;
            }
            else
            {
                return -l_ForwardDir;
            }
        }
        if ((x < 0.0f) && (0.0f <= z))
        {
            if (z <= -x)
            {
                return -l_RightDir;
            }
            else
            {
                return l_ForwardDir;
            }
        }

        // Reached only when x and z are both zero, such as a zero or purely vertical vector.
        return l_ForwardDir;
    }


    /// <summary>
    /// Turns a vector into a whole-cell offset by rounding to the nearest cell on each axis: half a
    /// cell is added and the result floored. With cell size 1, 0.4 gives 0, 0.6 gives 1 and -0.6
    /// gives -1; a non-positive cell size yields 0 on that axis.
    /// </summary>
    public SIVectorXYZ VectorToGridLocationOffset(Vector3 i_vVec, ECoordSpace i_eSpace)
    {
        if (i_eSpace == ECoordSpace.World)
        {
            i_vVec = transform.rotation * i_vVec;
        }

        i_vVec += (m_vGridSize * 0.5f);

        float l_fCountXf = 0.0f < m_vGridSize.x ? (i_vVec.x / m_vGridSize.x) : 0.0f;
        float l_fCountYf = 0.0f < m_vGridSize.y ? (i_vVec.y / m_vGridSize.y) : 0.0f;
        float l_fCountZf = 0.0f < m_vGridSize.z ? (i_vVec.z / m_vGridSize.z) : 0.0f;

        return new SIVectorXYZ(
            0.0f <= l_fCountXf ? (int)l_fCountXf : -Mathf.CeilToInt(-l_fCountXf),
            0.0f <= l_fCountYf ? (int)l_fCountYf : -Mathf.CeilToInt(-l_fCountYf),
            0.0f <= l_fCountZf ? (int)l_fCountZf : -Mathf.CeilToInt(-l_fCountZf)
            );
    }

    /// <summary>
    /// Only single-axis steps are mapped; a zero or diagonal offset logs an error and returns PZ.
    /// </summary>
    public static EGridAxisDir IVectorXZToGridAxisDir(SIVectorXZ i_XZ)
    {
        if (i_XZ.x == 0)
        {
            if (0 < i_XZ.z)
            {
                return EGridAxisDir.PZ;
            }
            else if (i_XZ.z < 0)
            {
                return EGridAxisDir.MZ;
            }
        }
        else if (i_XZ.z == 0)
        {
            if (0 < i_XZ.x)
            {
                return EGridAxisDir.PX;
            }
            else if (i_XZ.x < 0)
            {
                return EGridAxisDir.MX;
            }
        }
        Debug.LogError("Invalid parameter.");

        return EGridAxisDir.PZ;
    }

    /// <summary>
    /// Fails with zero boxes when the cell is outside the grid or the grid has no array.
    /// </summary>
    public bool GetGridLocationAABB(SIVectorXZ i_XZ, ECoordSpace i_eSpace, out Vector3 o_vPosMin, out Vector3 o_vPosMax)
    {
        SFieldGridElement l_Elem;
        if (!GetGridElement(i_XZ, out l_Elem))
        {
            o_vPosMin = Vector3.zero;
            o_vPosMax = Vector3.zero;
            return false;
        }
        GetGridLocationAABB(new SIVectorXYZ(i_XZ, 0), i_eSpace, out o_vPosMin, out o_vPosMax);
        // The box is flat at the cell's surface: height is added to the y of the chosen space and the
        // minimum and maximum y are equal.
        o_vPosMin.y += l_Elem.height;
        o_vPosMax.y = o_vPosMin.y;
        return true;
    }

    /// <summary>
    /// Center of the full cell box from the XYZ overload, so y is the middle of layer i_XYZ.y.
    /// </summary>
    public void GetGridLocationCenter(SIVectorXYZ i_XYZ, ECoordSpace i_eSpace, out Vector3 o_vPos)
    {
        Vector3 l_vPosMin;
        Vector3 l_vPosMax;
        GetGridLocationAABB(i_XYZ, i_eSpace, out l_vPosMin, out l_vPosMax);
        o_vPos = (l_vPosMin + l_vPosMax) * 0.5f;
    }

    /// <summary>
    /// Center of the flat surface box, so y is the cell's height in the chosen space; on failure
    /// the position is InvalidVector3.
    /// </summary>
    public bool GetGridLocationCenter(SIVectorXZ i_XZ, ECoordSpace i_eSpace, out Vector3 o_vPos)
    {
        Vector3 l_vPosMin;
        Vector3 l_vPosMax;
        if (!GetGridLocationAABB(i_XZ, i_eSpace, out l_vPosMin, out l_vPosMax))
        {
            o_vPos = CVectorExtension.InvalidVector3;
            return false;
        }
        o_vPos = (l_vPosMin + l_vPosMax) * 0.5f;
        return true;
    }

    /// <summary>
    /// Inverse of GetGridLocationAABB: removes the World shift and FieldOffset as the space
    /// requires, then floors each axis by the cell size. E.g. with cell size 2 and LocalRaw, x = 3
    /// gives 1 and x = -0.5 gives -1; a non-positive cell size gives index 0 on that axis.
    /// </summary>
    public void PositionToGridLocation(Vector3 i_vPos, ECoordSpace i_eSpace, out SIVectorXYZ o_XYZ)
    {
        switch (i_eSpace)
        {
            case ECoordSpace.Local:
                i_vPos -= m_vFieldOffset;
                break;
            case ECoordSpace.World:
                {
                    Vector3 l_vFieldCenterPos = transform.position;
                    l_vFieldCenterPos.x -= m_vGridSize.x * 0.5f;
                    l_vFieldCenterPos.z -= m_vGridSize.z * 0.5f;
                    i_vPos -= l_vFieldCenterPos;

                    i_vPos -= m_vFieldOffset;
                }
                break;
        }

        float l_fGridIndexXf = 0.0f < m_vGridSize.x ? (i_vPos.x / m_vGridSize.x) : 0.0f;
        float l_fGridIndexYf = 0.0f < m_vGridSize.y ? (i_vPos.y / m_vGridSize.y) : 0.0f;
        float l_fGridIndexZf = 0.0f < m_vGridSize.z ? (i_vPos.z / m_vGridSize.z) : 0.0f;

        if (0.0f <= l_fGridIndexXf)
        {
            o_XYZ.x = (int)l_fGridIndexXf;
        }
        else
        {
            o_XYZ.x = -Mathf.CeilToInt(-l_fGridIndexXf);
        }

        if (0.0f <= l_fGridIndexYf)
        {
            o_XYZ.y = (int)l_fGridIndexYf;
        }
        else
        {
            o_XYZ.y = -Mathf.CeilToInt(-l_fGridIndexYf);
        }

        if (0.0f <= l_fGridIndexZf)
        {
            o_XYZ.z = (int)l_fGridIndexZf;
        }
        else
        {
            o_XYZ.z = -Mathf.CeilToInt(-l_fGridIndexZf);
        }
    }


    /// <summary>
    /// Same conversion limited to the grid: any x or z outside the counts gives SIVectorXZ.Invalid
    /// and false; y is not checked.
    /// </summary>
    public bool PositionToGridLocation(Vector3 i_vPos, ECoordSpace i_eSpace, out SIVectorXZ o_XZ)
    {
        SIVectorXYZ l_XYZ;
        PositionToGridLocation(i_vPos, i_eSpace, out l_XYZ);

        if (
            (l_XYZ.x < 0) ||
            (m_GridXCount <= l_XYZ.x) ||
            (l_XYZ.z < 0) ||
            (m_GridZCount <= l_XYZ.z)
           )
        {
            o_XZ = SIVectorXZ.Invalid;
            return false;
        }

        o_XZ = (SIVectorXZ)l_XYZ;
        return true;
    }

    public void CopyFrom(CFieldGrid i_Src)
    {
        // Resizes with clearing first, so the grid gets freshly allocated InvalidElement cells
        // before the copy.
        SetGridCount(i_Src.m_GridXCount, i_Src.m_GridZCount, true);

        m_vFieldOffset = i_Src.m_vFieldOffset;
        m_vGridSize = i_Src.m_vGridSize;

        if (
            (i_Src.m_aFieldElems != null) &&
            (0 < i_Src.m_aFieldElems.Length)
           )
        {
            // Copies by the source array's length, which assumes it equals the source counts'
            // product.
            for (int i = 0; i < i_Src.m_aFieldElems.Length; ++i)
            {
                ref SFieldGridElement l_refDstElem = ref m_aFieldElems[i];
                l_refDstElem = i_Src.m_aFieldElems[i];
            }
        }
        else
        {
            // A null or empty source array leaves this grid without an array even if its counts
            // are positive.
            m_aFieldElems = null;
        }
    }

    /// <summary>
    /// The location is not used: every cell shares the same base height, transform y plus
    /// FieldOffset.y.
    /// </summary>
    public float GetGridBaseHeight(SIVectorXZ i_GridXZ)
    {
        return gameObject.transform.position.y + m_vFieldOffset.y;
    }

    /// <summary>
    /// Returns 0 when the world position falls outside the grid.
    /// </summary>
    public float GetGridBaseHeight(Vector3 i_Pos)
    {
        SIVectorXZ l_GridXZ;
        if (!PositionToGridLocation(i_Pos, ECoordSpace.World, out l_GridXZ))
        {
            return 0.0f;
        }

        return GetGridBaseHeight(l_GridXZ);
    }
    /// <summary>
    /// Empty override; base.Awake is not invoked.
    /// </summary>
    protected override void Awake()
    {
    }
}
