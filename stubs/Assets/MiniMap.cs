// Stand-ins for the minimap asset: the map follows its target, and an item leaves the map when
// its point is reached.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public void DestroyItem(bool inmediate)
    {
        Destroy(this);
    }
}
