/*
 * A text annotation element whose values are kept in the keyed collection xbeyg, with each key
 * fetched by number from qeizi.kvflw. The constructors fill Content and, optionally, X and Y, all
 * through the same property setters that other code uses. InnerText instead goes through the first
 * entry of xbeyf. Style wraps this element in a new qeisn on read and hands the element to a qeisn
 * on write.
 */
namespace Arction.WinForms.Charting.Annotations
{
    class TextElement : Arction.WinForms.Charting.Annotations.qeirx, qeirt
    {
        public TextElement()
        {
        }
        public TextElement(string content)
        {
            Content = content;
        }
        public TextElement(string content, float x, float y)
        {
            Content = content;
            // The float arguments are cast to qeisf before they go through the X and Y setters, so
            // the stored entries hold qeisf values.
            X = (qeisf)x;
            Y = (qeisf)y;
        }
    
        public override string ycsxh
        {
            get
            {
                return qeizi.kvflw(28291);
            }
        }
    
        public qeisf DeltaX
        {
            get
            {
                // The stored object is cast back to qeisf, so the entry must hold that type when
                // it is read.
                return (qeisf)(xbeyg[(object)qeizi.kvflw(28280)]);
            }
            set
            {
                xbeyg[(object)qeizi.kvflw(28283)] = value;
            }
        }
        public qeisf DeltaY
        {
            get
            {
                return (qeisf)(xbeyg[(object)qeizi.kvflw(28278)]);
            }
            set
            {
                xbeyg[(object)qeizi.kvflw(28273)] = value;
            }
        }
        public qeisf X
        {
            get
            {
                return (qeisf)(xbeyg[(object)qeizi.kvflw(28268)]);
            }
            set
            {
                xbeyg[(object)qeizi.kvflw(28270)] = value;
            }
        }
        public qeisf Y
        {
            get
            {
                return (qeisf)(xbeyg[(object)qeizi.kvflw(28264)]);
            }
            set
            {
                xbeyg[(object)qeizi.kvflw(28266)] = value;
            }
        }
        public qeisl Anchor
        {
            get
            {
                return (qeisl)(xbeyg[(object)qeizi.kvflw(28260)]);
            }
            set
            {
                xbeyg[(object)qeizi.kvflw(28259)] = value;
            }
        }
        public qeisf TextLength
        {
            get
            {
                return (qeisf)(xbeyg[(object)qeizi.kvflw(28250)]);
            }
            set
            {
                xbeyg[(object)qeizi.kvflw(28237)] = value;
            }
        }
        public string StyleText
        {
            get
            {
                return (string)(xbeyg[(object)qeizi.kvflw(28224)]);
            }
            set
            {
                xbeyg[(object)qeizi.kvflw(28213)] = value;
            }
        }
    
        public string InnerText
        {
            get
            {
                // The first entry of xbeyf is cast to qeiry and its iofko holds the text, so the
                // getter and the setter both depend on that entry being present.
                return ((qeiry)(xbeyf[0])).iofko;
            }
            set
            {
                ((qeiry)(xbeyf[0])).iofko = value;
            }
        }
    
        public qeisn Style
        {
            get
            {
                // A new qeisn is constructed from this element on every read rather than being
                // cached.
                return new qeisn(this); ;
            }
            set
            {
                // Assignment calls emesl on the given qeisn and passes this element to it.
                value.emesl(this); 
            }
        }
    
        public string Content
        {
            get
            {
                // The one-argument and three-argument constructors set this value.
                return (string)(xbeyg[(object)qeizi.kvflw(28202)]);
            }
            set
            {
                xbeyg[(object)qeizi.kvflw(28189)] = value;
            }
        }
    }
}
