/*
 * Holds one row of enemy movement values for the MovingPatternInfoz asset's dataArray. The values
 * are private fields that Unity serializes with the asset, and each is read and written through a
 * public property whose name differs from the field's only in letter case. No member holds logic:
 * every getter returns its field and every setter overwrites it without checks. Most values come
 * as sets suffixed 0, 1 and 2 or as pairs suffixed 01 and 12, and the rest stand alone. The
 * n-prefixed values are ints and the f-prefixed ones are floats.
 */
using UnityEngine;

/// <summary>
/// One enemy moving pattern: up to three movement states and the changes between them.
/// </summary>
[System.Serializable]
public class MovingPatternInfozData 
{
    
    /// <summary>
    /// These fields are private, but [SerializeField] makes Unity store them in the asset, and
    /// Unity matches stored data to fields by name. Renaming one therefore makes existing assets
    /// load that value as 0.
    /// </summary>
    [SerializeField]float faccdistance0;
    
    [SerializeField]float faccdistance1;
    
    [SerializeField]float faccdistance2;
    
    /// <summary>
    /// These come only with the 01 and 12 suffixes, so there is no 02 value. Each is a plain float
    /// with no lower bound, so a negative value is stored as given.
    /// </summary>
    [SerializeField]float fangulartime01;
    
    [SerializeField]float fangulartime12;
    
    /// <summary>
    /// The four bounded values are stored independently, and nothing keeps min below max. A row
    /// with fBoundedMinX 5 and fBoundedMaxX 3 loads exactly as written.
    /// </summary>
    [SerializeField]float fboundedmaxx;
    
    [SerializeField]float fboundedmaxy;
    
    [SerializeField]float fboundedminx;
    
    [SerializeField]float fboundedminy;
    
    [SerializeField]float fchangetime01;
    
    [SerializeField]float fchangetime12;
    
    [SerializeField]float fchangey01;
    
    [SerializeField]float fchangey12;
    
    /// <summary>
    /// Each 0, 1, 2 set is three separate fields rather than an array, so a fourth set would need
    /// three more fields and properties of its own.
    /// </summary>
    [SerializeField]float fdirection0;
    
    [SerializeField]float fdirection1;
    
    [SerializeField]float fdirection2;
    
    [SerializeField]float fendspeed0;
    
    [SerializeField]float fendspeed1;
    
    [SerializeField]float fendspeed2;
    
    /// <summary>
    /// ffixeddirection is a float and nisdirectionfixed is a separate int. Neither setter touches
    /// the other field, so the two can disagree.
    /// </summary>
    [SerializeField]float ffixeddirection;
    
    [SerializeField]float fguidedanglemax0;
    
    [SerializeField]float fguidedanglemax1;
    
    [SerializeField]float fguidedanglemax2;
    
    [SerializeField]float fguidedangularvelocity0;
    
    [SerializeField]float fguidedangularvelocity1;
    
    [SerializeField]float fguidedangularvelocity2;
    
    [SerializeField]float fguideddistance0;
    
    [SerializeField]float fguideddistance1;
    
    [SerializeField]float fguideddistance2;
    
    /// <summary>
    /// The init position pair and nsetinitposition are likewise separate fields that no code here
    /// links.
    /// </summary>
    [SerializeField]float finitpositionx;
    
    [SerializeField]float finitpositiony;
    
    [SerializeField]float finitspeed0;
    
    [SerializeField]float finitspeed1;
    
    [SerializeField]float finitspeed2;
    
    [SerializeField]float ftime;
    
    /// <summary>
    /// An instance created in code rather than loaded starts with every field at 0 or 0f, because
    /// no field has an initializer and the class has no constructor.
    /// </summary>
    [SerializeField]int ndependonwave;
    
    /// <summary>
    /// nidx is stored like any other int, and nothing keeps it unique, so two rows with the same
    /// nIdx can sit side by side in dataArray.
    /// </summary>
    [SerializeField]int nidx;
    
    [SerializeField]int nisdirectionfixed;
    
    /// <summary>
    /// The guided values are ints, not bools, so any int, negatives included, is stored and
    /// returned unchanged.
    /// </summary>
    [SerializeField]int nisguided0;
    
    [SerializeField]int nisguided1;
    
    [SerializeField]int nisguided2;
    
    [SerializeField]int nsetinitposition;
    #region property

    /// <summary>
    /// The field is private, so this property is the only way other classes reach it, and its
    /// getter and setter do nothing beyond a read and a write.
    /// </summary>
    [ExposePropertyAttribute]
    public float fAccDistance0
    {
        get
        {
            // The getter must return the field, not fAccDistance0 itself: the names differ only in
            // case, and a getter that returns its own property calls itself until the stack
            // overflows.
            return faccdistance0;
        }
        set
        {
            // MovingPatternInfozData is a class, so a setter called on an element of dataArray
            // changes the object that every holder of that reference sees.
            faccdistance0 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fAccDistance1
    {
        get
        {
            return faccdistance1;
        }
        set
        {
            faccdistance1 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fAccDistance2
    {
        get
        {
            return faccdistance2;
        }
        set
        {
            faccdistance2 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fAngularTime01
    {
        get
        {
            return fangulartime01;
        }
        set
        {
            fangulartime01 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fAngularTime12
    {
        get
        {
            return fangulartime12;
        }
        set
        {
            fangulartime12 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fBoundedMaxX
    {
        get
        {
            return fboundedmaxx;
        }
        set
        {
            fboundedmaxx = value;
        }
    }

    [ExposePropertyAttribute]
    public float fBoundedMaxY
    {
        get
        {
            return fboundedmaxy;
        }
        set
        {
            fboundedmaxy = value;
        }
    }

    [ExposePropertyAttribute]
    public float fBoundedMinX
    {
        get
        {
            return fboundedminx;
        }
        set
        {
            fboundedminx = value;
        }
    }

    [ExposePropertyAttribute]
    public float fBoundedMinY
    {
        get
        {
            return fboundedminy;
        }
        set
        {
            fboundedminy = value;
        }
    }

    [ExposePropertyAttribute]
    public float fChangeTime01
    {
        get
        {
            return fchangetime01;
        }
        set
        {
            fchangetime01 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fChangeTime12
    {
        get
        {
            return fchangetime12;
        }
        set
        {
            fchangetime12 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fChangeY01
    {
        get
        {
            return fchangey01;
        }
        set
        {
            fchangey01 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fChangeY12
    {
        get
        {
            return fchangey12;
        }
        set
        {
            fchangey12 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fDirection0
    {
        get
        {
            return fdirection0;
        }
        set
        {
            fdirection0 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fDirection1
    {
        get
        {
            return fdirection1;
        }
        set
        {
            fdirection1 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fDirection2
    {
        get
        {
            return fdirection2;
        }
        set
        {
            fdirection2 = value;
        }
    }

    /// <summary>
    /// fEndSpeed0 and fInitSpeed0 are independent fields, so a row may hold an end speed above,
    /// below or equal to its init speed.
    /// </summary>
    [ExposePropertyAttribute]
    public float fEndSpeed0
    {
        get
        {
            return fendspeed0;
        }
        set
        {
            fendspeed0 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fEndSpeed1
    {
        get
        {
            return fendspeed1;
        }
        set
        {
            fendspeed1 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fEndSpeed2
    {
        get
        {
            return fendspeed2;
        }
        set
        {
            fendspeed2 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fFixedDirection
    {
        get
        {
            return ffixeddirection;
        }
        set
        {
            ffixeddirection = value;
        }
    }

    [ExposePropertyAttribute]
    public float fGuidedAngleMax0
    {
        get
        {
            return fguidedanglemax0;
        }
        set
        {
            fguidedanglemax0 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fGuidedAngleMax1
    {
        get
        {
            return fguidedanglemax1;
        }
        set
        {
            fguidedanglemax1 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fGuidedAngleMax2
    {
        get
        {
            return fguidedanglemax2;
        }
        set
        {
            fguidedanglemax2 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fGuidedAngularVelocity0
    {
        get
        {
            return fguidedangularvelocity0;
        }
        set
        {
            fguidedangularvelocity0 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fGuidedAngularVelocity1
    {
        get
        {
            return fguidedangularvelocity1;
        }
        set
        {
            fguidedangularvelocity1 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fGuidedAngularVelocity2
    {
        get
        {
            return fguidedangularvelocity2;
        }
        set
        {
            fguidedangularvelocity2 = value;
        }
    }

    /// <summary>
    /// The guided distance, angle and velocity sets have three values each, one per suffix, and no
    /// check ties a set's values to one another.
    /// </summary>
    [ExposePropertyAttribute]
    public float fGuidedDistance0
    {
        get
        {
            return fguideddistance0;
        }
        set
        {
            fguideddistance0 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fGuidedDistance1
    {
        get
        {
            return fguideddistance1;
        }
        set
        {
            fguideddistance1 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fGuidedDistance2
    {
        get
        {
            return fguideddistance2;
        }
        set
        {
            fguideddistance2 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fInitPositionX
    {
        get
        {
            return finitpositionx;
        }
        set
        {
            finitpositionx = value;
        }
    }

    [ExposePropertyAttribute]
    public float fInitPositionY
    {
        get
        {
            return finitpositiony;
        }
        set
        {
            finitpositiony = value;
        }
    }

    [ExposePropertyAttribute]
    public float fInitSpeed0
    {
        get
        {
            return finitspeed0;
        }
        set
        {
            finitspeed0 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fInitSpeed1
    {
        get
        {
            return finitspeed1;
        }
        set
        {
            finitspeed1 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fInitSpeed2
    {
        get
        {
            return finitspeed2;
        }
        set
        {
            finitspeed2 = value;
        }
    }

    [ExposePropertyAttribute]
    public float fTime
    {
        get
        {
            return ftime;
        }
        set
        {
            ftime = value;
        }
    }

    [ExposePropertyAttribute]
    public int nDependOnWave
    {
        get
        {
            return ndependonwave;
        }
        set
        {
            ndependonwave = value;
        }
    }

    [ExposePropertyAttribute]
    public int nIdx
    {
        get
        {
            return nidx;
        }
        set
        {
            nidx = value;
        }
    }

    [ExposePropertyAttribute]
    public int nIsDirectionFixed
    {
        get
        {
            return nisdirectionfixed;
        }
        set
        {
            nisdirectionfixed = value;
        }
    }

    [ExposePropertyAttribute]
    public int nIsGuided0
    {
        get
        {
            return nisguided0;
        }
        set
        {
            nisguided0 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nIsGuided1
    {
        get
        {
            return nisguided1;
        }
        set
        {
            nisguided1 = value;
        }
    }

    [ExposePropertyAttribute]
    public int nIsGuided2
    {
        get
        {
            return nisguided2;
        }
        set
        {
            nisguided2 = value;
        }
    }

    /// <summary>
    /// nSetInitPosition, like every other property here, only reads and writes its field and does
    /// nothing with the position values beside it.
    /// </summary>
    [ExposePropertyAttribute]
    public int nSetInitPosition
    {
        get
        {
            return nsetinitposition;
        }
        set
        {
            nsetinitposition = value;
        }
    }
    #endregion

}
