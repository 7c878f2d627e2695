using UnityEngine;

/// <summary>
/// A plain class, not a component. It lays out the children and the positions the group lerps
/// between.
/// </summary>
public class SelectionGroup
{
   
    #region Constants...

    public const float GROUP_DISTANCE = 0f;

    #endregion

    #region Variables...
    public enum SelectionStatus
    {
        Next,Previous
    }

    public enum CameraView {
        Trucks = 0,
        Players = 1,
        HelpScreen = 2,
        Store = 3
    }

    /// <summary>
    /// The group .
    /// </summary>
    public Transform Group;

    /// <summary>
    /// The lerp position.
    /// </summary>
    public Vector3[] LerpPos;

    /// <summary>
    /// The childrens obj.
    /// </summary>
    public Transform[] ChildrenObj;

    /// <summary>
    /// The scripts.
    /// </summary>
    public SelZoom[] Scripts;
    /// <summary>
    /// The index.
    /// </summary>
    public int Index;

    /// <summary>
    /// The selection dist.
    /// </summary>
    public float SelectionDist;

    /// <summary>
    /// The sel status.
    /// </summary>
    public SelectionStatus SelStatus;

    /// <summary>
    /// Static, so every group shares one view.
    /// </summary>
    public static CameraView CamView;
    /// <summary>
    /// The view port size.
    /// </summary>
    public float ViewPortSize;

    /// <summary>
    /// The view port.
    /// </summary>
    public Rect ViewPortRect;
    #endregion

    #region Constructor...

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectionGroup"/> class.
    /// </summary>
    /// <param name="group">Group.</param>
    /// <param name="lvlObjects">Level objects.</param>
    /// <param name="distSel">Distance between selection.</param>
    /// <param name="viewPortSize">View port size.</param>
    /// <param name="viewPort">View port.</param> 
    public SelectionGroup(Transform group, Transform[] lvlObjects, float distSel, float viewPortSize, Rect viewPort)
    {
        SelectionDist = distSel;

        Group = group;
        ChildrenObj = lvlObjects;
        ViewPortSize = viewPortSize;
        ViewPortRect = viewPort;

        SelStatus = SelectionStatus.Next;

        // Children are placed distSel apart along local x. With distSel 2 and child 0 at x 0,
        // child i sits at 2i.
        Vector3 pos = new Vector3(SelectionDist, 0, 0);

        Scripts = new SelZoom[ChildrenObj.Length];
        // lvlObjects must hold at least one element, or this index throws.
        Scripts[0] = ChildrenObj[0].GetComponent<SelZoom>();

        // Only the first child's SelZoom is enabled. Children without the component leave null
        // entries in Scripts.
        if (Scripts[0] != null)
            Scripts[0].enabled = true;

        for (int i = 1; i < ChildrenObj.Length; i++)
        {
            ChildrenObj[i].localPosition = ChildrenObj[0].localPosition + ((float)i) * pos;
            Scripts[i] = ChildrenObj[i].GetComponent<SelZoom>();
        }


        LerpPos = new Vector3[ChildrenObj.Length];
        // The last entry is the group's current position, and each earlier entry is one step
        // further down x. With 3 children, the group at x 10 and distSel 2, the entries are 6, 8
        // and 10.
        LerpPos[LerpPos.Length - 1] = Group.position;

        for (int i = LerpPos.Length - 2; i >= 0; i--)
        {
            LerpPos[i] = LerpPos[LerpPos.Length - 1] - (LerpPos.Length - (i + 1)) * pos;
        }

        // Starts on the last entry, which matches where the group already is.
        Index = LerpPos.Length - 1;
    }

    #endregion


} // CLASS
