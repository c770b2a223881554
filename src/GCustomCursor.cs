/*
 * Holds a pair of cursor choices, one for an item that can be dragged and one for while it is
 * being dragged. The parameterless constructor leaves both at the cursor enum's default value
 * until they are assigned.
 */
using System;

namespace Subgurim.Controles;
[Serializable()]
public class GCustomCursor
{
    /// <summary>
    /// For the cursor.
    /// </summary>
    public GCustomCursor()
    {
    }

    public GCustomCursor(cursor draggableCursor, cursor draggingCursor)
    {
        this.draggableCursor = draggableCursor;
        this.draggingCursor = draggingCursor;
    }

    private cursor _draggableCursor;
    public cursor draggableCursor
    {
        get
        {
            return _draggableCursor;
        }
        set
        {
            _draggableCursor = value;
        }
    }

    private cursor _draggingCursor;
    public cursor draggingCursor
    {
        get
        {
            return _draggingCursor;
        }
        set
        {
            _draggingCursor = value;
        }
    }
}
