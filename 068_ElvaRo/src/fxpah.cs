/*
 * Models a text element whose kind string is "text", keeping every setting in the inherited levss
 * map under a fixed key such as "left", "x", "rotate", "anchor" or "seriesId", so each property
 * just casts one entry in or out. The text itself is passed through to the first item of levsr,
 * and levya wraps the element in an fxozb.
 */
#nullable enable

internal class fxpah : fxoyl, fxoyh {
    public fxpah() {
    }

    public fxpah(string seriesId) {
        this.levvf = seriesId;
    }

    /// <summary>
    /// Both floats go through fxoyt's explicit conversion before being stored under the "x" and "y"
    /// keys.
    /// </summary>
    public fxpah(string seriesId, float x, float y) {
        this.levvf = seriesId;
        this.lesxt = (fxoyt)x;
        this.lesxu = (fxoyt)y;
    }

    public override string letsj {
        get {
            return "text";
        }
    }

    public fxoyt levyb {
        get {
            return (fxoyt)levss["left"];
        }
        set {
            levss["left"] = (object)value;
        }
    }

    public fxoyt levyc {
        get {
            return (fxoyt)levss["top"];
        }
        set {
            levss["top"] = (object)value;
        }
    }

    public fxoyt lesxt {
        get {
            return (fxoyt)levss["x"];
        }
        set {
            levss["x"] = (object)value;
        }
    }

    public fxoyt lesxu {
        get {
            return (fxoyt)levss["y"];
        }
        set {
            levss["y"] = (object)value;
        }
    }

    public fxoyz levky {
        get {
            return (fxoyz)levss["relative"];
        }
        set {
            levss["relative"] = (object)value;
        }
    }

    public fxoyt levyd {
        get {
            return (fxoyt)levss["rotate"];
        }
        set {
            levss["rotate"] = (object)value;
        }
    }

    public string levye {
        get {
            return (string)levss["anchor"];
        }
        set {
            levss["anchor"] = (object)value;
        }
    }

    /// <summary>
    /// Both accessors need levsr to hold an fxoym at index 0, or the cast fails.
    /// </summary>
    public string leuyt {
        get {
            return ((fxoym)this.levsr[0]).leuyt;
        }
        set {
            ((fxoym)this.levsr[0]).leuyt = value;
        }
    }

    /// <summary>
    /// Each get builds a new fxozb over this element, while set passes this element to the given
    /// value's levvl rather than storing it.
    /// </summary>
    public fxozb levya {
        get {
            return new fxozb((fxoyl)this);
        }
        set {
            value.levvl((fxoyl)this);
        }
    }

    public string levvf {
        get {
            return (string)levss["seriesId"];
        }
        set {
            levss["seriesId"] = (object)value;
        }
    }
}
