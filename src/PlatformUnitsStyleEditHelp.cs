/*
 * Links a GameObject to the style asset whose ID equals the object's name, and gathers the
 * functional units beneath it.
 */
using System.Collections.Generic;
using UnityEngine;


public class PlatformUnitsStyleEditHelp : MonoBehaviour
{
    private PlatformUnitsStyle _style;
    public PlatformUnitsStyle Style
    {
        get
        {
            // Searches all loaded style assets. If several match, the last one wins; if none
            // matches, the search repeats on the next read.
            if(_style == null )
            {
                PlatformUnitsStyle [] styles = Resources.FindObjectsOfTypeAll<PlatformUnitsStyle>();
                for (int i = 0; i < styles.Length; i++)
                {
                    if(string.Equals(styles[i].ID, transform.name))
                    {
                        _style = styles[i];
                    }
                }
            }
            return _style;
        }
    }

    private List<FunctionalUnit> _units;

    public List<FunctionalUnit> Units
    {
        get
        {
            return _units;
        }
    }

    public void Refresh()
    {
        if (_units == null)
            _units = new List<FunctionalUnit>();

        _units.Clear();
        // Rebuilds the list on each call from this object and its active children.
        FunctionalUnit[] units = transform.GetComponentsInChildren<FunctionalUnit>();
        for (int i = 0; i < units.Length; i++)
        {
            _units.Add(units[i]);
        }
    }
}
