using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CalculationManager : MonoBehaviour
{
    public TMP_InputField IF_Seite_c;
    public TMP_InputField IF_Seite_b;
    public TMP_InputField IF_Seite_a;
    public TMP_InputField IF_alpha;
    public TMP_InputField IF_beta;
    public TMP_InputField IF_gamma;
    public TMP_InputField IF_height;
    public TMP_InputField IF_umfang;
    public TMP_InputField IF_flaeche;
    public TMP_InputField IF_q;
    public TMP_InputField IF_p;
    public Toggle toggl_a;
    public Toggle toggl_b;
    public Toggle toggl_c;

    //Calculations in a right-angled triangle
    public void CalculateRectangulareTriangle()
    {
        float a = 0;
        // b and c hold the hypotenuse segments q and p; x is the height, y the area, z the
        // perimeter.
        float b = ReadNumber(IF_q);
        float c = ReadNumber(IF_p);
        float Ll = 0;
        float Lr = 0;
        float x = ReadNumber(IF_height);
        float y = ReadNumber(IF_flaeche);
        float z = ReadNumber(IF_umfang);
        float άl = 0;
        float άr = 0;
        // The right angle defaults to 90, and with no toggle on the side fields stay unknown.
        float ά = 90;
        // The toggles map the chosen hypotenuse field onto a, its adjacent legs onto Ll and Lr and
        // the angles onto άl, άr and ά, so one set of formulas serves all three orientations.
        if (toggl_a.isOn)
        {
            a = ReadNumber(IF_Seite_a);
            Ll = ReadNumber(IF_Seite_c);
            Lr = ReadNumber(IF_Seite_b);
            άl = ReadNumber(IF_beta);
            άr = ReadNumber(IF_gamma);
            ά = ReadNumber(IF_alpha);
            Debug.Log("a");
        }
        else if(toggl_b.isOn)
        {
            a = ReadNumber(IF_Seite_b);
            Ll = ReadNumber(IF_Seite_a);
            Lr = ReadNumber(IF_Seite_c);
            άl = ReadNumber(IF_gamma);
            άr = ReadNumber(IF_alpha);
            ά = ReadNumber(IF_beta);
            Debug.Log("b");
        }
        else if(toggl_c.isOn)
        {
            a = ReadNumber(IF_Seite_c);
            Ll = ReadNumber(IF_Seite_b);
            Lr = ReadNumber(IF_Seite_a);
            άl = ReadNumber(IF_alpha);
            άr = ReadNumber(IF_beta);
            ά = ReadNumber(IF_gamma);
            Debug.Log("c");
        }
        

        Debug.Log(Mathf.Sqrt(16));
        int i = 0;
        while (a == 0 || b == 0 || c == 0 || Ll == 0 || Lr == 0 || x == 0 || y == 0 || z == 0 || άl == 0 || άr == 0 || ά == 0)
        {
            // Bounds the loop when the inputs never determine every value, for example when only
            // angles are given.
            if (i > 50)
                return;
            i++;
            // float.Parse errors occur before this loop, so the empty catch only covers failures
            // inside a pass; NaN from a square root of a negative number is not zero and stays in
            // place.
            try
            {
                // Pythagoras on the legs, e.g. legs 3 and 4 give a = 5.
                if (a == 0 && Ll != 0 && Lr != 0)
                    a = Mathf.Sqrt((Ll * Ll) + (Lr * Lr));
                if (a == 0 && Lr != 0 && άl != 0)
                    a = Lr / Sin(άl);
                if (a == 0 && Ll != 0 && άl != 0)
                    a = Ll / Cos(άl);
                if (a == 0 && Ll != 0 && άr != 0)
                    a = Ll / Sin(άr);
                if (a == 0 && Lr != 0 && άr != 0)
                    a = Lr / Cos(άr);
                // Area is hypotenuse times height over 2, so a = 2y / x.
                if (a == 0 && y != 0 && x != 0)
                    a = (2 * y) / x;
                if (a == 0 && z != 0 && Ll != 0 && Lr != 0)
                    a = z - Ll - Lr;
                // Cathetus theorem: Ll² = a·b, e.g. Ll = 6 and b = 4 give a = 9.
                if (a == 0 && b != 0 && Ll != 0)
                    a = (Ll * Ll) / b;
                if (a == 0 && c != 0 && Lr != 0)
                    a = (Lr * Lr) / c;

                if (Ll == 0 && a != 0 && Lr != 0)
                    Ll = Mathf.Sqrt((a * a) - (Lr * Lr));
                if (Ll == 0 && y != 0 && Lr != 0)
                    Ll = (2 * y) / Lr;
                if (Ll == 0 && b != 0 && x != 0)
                    Ll = Mathf.Sqrt((b * b) + (x * x));
                if (Ll == 0 && a != 0 && άl != 0)
                    Ll = Cos(άl) * a;
                if (Ll == 0 && Lr != 0 && άl != 0)
                    Ll = Lr / Tan(άl);
                if (Ll == 0 && a != 0 && άr != 0)
                    Ll = Sin(άr) * a;
                if (Ll == 0 && Lr != 0 && άr != 0)
                    Ll = Tan(άr) * Lr;
                if (Ll == 0 && z != 0 && a != 0 && Lr != 0)
                    Ll = z - a - Lr;
                // Same cathetus theorem solved for Ll: a = 9, b = 4 give Ll = 6.
                if (Ll == 0 && a != 0 && b != 0)
                    Ll = Mathf.Sqrt(a * b);

                if (Lr == 0 && a != 0 && Ll != 0)
                    Lr = Mathf.Sqrt((a * a) - (Ll * Ll));
                if (Lr == 0 && y != 0 && Ll != 0)
                    Lr = (2 * y) / Ll;
                if (Lr == 0 && c != 0 && x != 0)
                    Lr = Mathf.Sqrt((c * c) + (x * x));
                if (Lr == 0 && a != 0 && άr != 0)
                    Lr = Cos(άr) * a;
                if (Lr == 0 && Ll != 0 && άr != 0)
                    Lr = Ll / Tan(άr);
                if (Lr == 0 && a != 0 && άl != 0)
                    Lr = Sin(άl) * a;
                if (Lr == 0 && Ll != 0 && άl != 0)
                    Lr = Tan(άl) * Ll;
                if (Lr == 0 && z != 0 && a != 0 && Ll != 0)
                    Lr = z - a - Ll;
                if (Lr == 0 && a != 0 && c != 0)
                    Lr = Mathf.Sqrt(a * c);

                if (y == 0 && a != 0 && x != 0)
                    y = ((a * x) / 2);
                if (y == 0 && Ll != 0 && Lr != 0)
                    y = ((Ll * Lr) / 2);

                if (z == 0 && Ll != 0 && Lr != 0 && a != 0)
                    z = a + Ll + Lr;

                if (x == 0 && a != 0 && y != 0)
                    x = (2 * y) / a;
                if (x == 0 && Lr != 0 && c != 0)
                    x = Mathf.Sqrt((Lr * Lr) - (c * c));
                if (x == 0 && Ll != 0 && b != 0)
                    x = Mathf.Sqrt((Ll * Ll) - (b * b));
                // Altitude theorem: x² = q·p, e.g. q = 4 and p = 9 give x = 6.
                if (x == 0 && b != 0 && c != 0)
                    x = Mathf.Sqrt(b * c);

                if (b == 0 && Ll != 0 && x != 0)
                    b = Mathf.Sqrt((Ll * Ll) - (x * x));
                // The segments q and p together make up the hypotenuse.
                if (b == 0 && a != 0 && c != 0)
                    b = a - c;
                if (b == 0 && x != 0 && c != 0)
                    b = (x * x) / c;
                if (b == 0 && Ll != 0 && a != 0)
                    b = (Ll * Ll) / a;

                if (c == 0 && Lr != 0 && x != 0)
                    c = Mathf.Sqrt((Lr * Lr) - (x * x));
                if (c == 0 && a != 0 && b != 0)
                    c = a - b;
                if (c == 0 && x != 0 && b != 0)
                    c = (x * x) / b;
                if (c == 0 && Lr != 0 && a != 0)
                    c = (Lr * Lr) / a;

                // The two acute angles add up to 90 degrees.
                if (άl == 0 && άr != 0)
                    άl = 90 - άr;
                if (άl == 0 && Lr != 0 && a != 0)
                    άl = Asin(Lr / a);
                if (άl == 0 && Ll != 0 && a != 0)
                    άl = Acos(Ll / a);
                if (άl == 0 && Lr != 0 && Ll != 0)
                    άl = Atan(Lr / Ll);


                if (άr == 0 && άl != 0)
                    άr = 90 - άl;
                if (άr == 0 && Ll != 0 && a != 0)
                    άr = Asin(Ll / a);
                if (άr == 0 && Lr != 0 && a != 0)
                    άr = Acos(Lr / a);
                if (άr == 0 && Ll != 0 && Lr != 0)
                    άr = Atan(Ll / Lr);

                // The angle opposite a is forced back to 90 even if the user entered another
                // value.
                if (ά != 90)
                    ά = 90;
                float _a = 0;
                float _Ll = 0;
                float _Lr = 0;
                float _άl = 0;
                float _άr = 0;
                float _ά = 0;
                // Maps the internal roles back onto the visible fields; every pass rewrites all
                // inputs, including ones the user typed.
                if(toggl_c.isOn)
                {
                    _a = Lr;
                    _Ll = Ll;
                    _Lr = a;
                    _άl = άl;
                    _άr = άr;
                    _ά = ά;
                }
                if(toggl_a.isOn)
                {
                    _a = a;
                    _Ll = Lr;
                    _Lr = Ll;
                    _άl = ά;
                    _άr = άl;
                    _ά = άr;
                }
                if(toggl_b.isOn)
                {
                    _a = Ll;
                    _Ll = a;
                    _Lr = Lr;
                    _άl = άr;
                    _άr = ά;
                    _ά = άl;
                }


                IF_Seite_c.text = _Lr.ToString();
                IF_Seite_b.text = _Ll.ToString();
                IF_Seite_a.text = _a.ToString();
                IF_alpha.text = _άl.ToString();
                IF_beta.text = _άr.ToString();
                IF_gamma.text = _ά.ToString();
                IF_flaeche.text = y.ToString();
                IF_height.text = x.ToString();
                IF_umfang.text = z.ToString();
                IF_q.text = b.ToString();
                IF_p.text = c.ToString();

            }
            catch { }
        }
    }
    public void clear()
    {
        IF_Seite_c.text = string.Empty;
        IF_Seite_b.text = string.Empty;
        IF_Seite_a.text = string.Empty;
        IF_alpha.text = string.Empty;
        IF_beta.text = string.Empty;
        IF_gamma.text = string.Empty;
        IF_flaeche.text = string.Empty;
        IF_height.text = string.Empty;
        IF_umfang.text = string.Empty;
        IF_q.text = string.Empty;
        IF_p.text = string.Empty;
    }

    /// <summary>
    /// These helpers take and return degrees, wrapping Mathf's radian functions.
    /// </summary>
    internal static float Sin(float angle)
    {
        return Mathf.Sin(angle * Mathf.Deg2Rad);
    }
    internal static float Asin(float ratio)
    {
        return Mathf.Asin(ratio) * Mathf.Rad2Deg;
    }
    internal static float Cos(float angle)
    {
        return Mathf.Cos(angle * Mathf.Deg2Rad);
    }
    internal static float Acos(float ratio)
    {
        return Mathf.Acos(ratio) * Mathf.Rad2Deg;
    }
    internal static float Tan(float angle)
    {
        return Mathf.Tan(angle * Mathf.Deg2Rad);
    }
    internal static float Atan(float ratio)
    {
        return Mathf.Atan(ratio) * Mathf.Rad2Deg;
    }
    /// <summary>
    /// An empty field counts as unknown (0); any other text goes through float.Parse with the
    /// current culture and throws on text it cannot read.
    /// </summary>
    internal static float ReadNumber(TMP_InputField IF)
    {
        if (IF.text.Length == 0)
            return 0f;
        else
            return float.Parse(IF.text);
    }
}
