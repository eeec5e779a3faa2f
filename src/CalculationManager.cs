/*
 * Solves a right-angled triangle from whatever values the user has entered, filling in the rest.
 * The toggles choose which side is the hypotenuse; the inputs are renamed into one fixed layout,
 * solved there by repeated passes of formula rules, and mapped back to their fields after each
 * pass. A field that is empty or zero counts as unknown. Sin, Cos, Tan and their inverses work in
 * degrees.
 */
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
        // In the working variables, a is the hypotenuse and Ll and Lr are the legs. q and p are
        // the hypotenuse segments next to Ll and Lr. άl is the angle between a and Ll, άr the
        // angle between a and Lr, and ά the right angle.
        float a = 0;
        // Values that do not depend on the toggle are read directly. ReadNumber throws on
        // non-numeric text, and these reads sit outside the loop's try block.
        float q = ReadNumber(IF_q);
        float p = ReadNumber(IF_p);
        float Ll = 0;
        float Lr = 0;
        float height = ReadNumber(IF_height);
        float flaeche = ReadNumber(IF_flaeche);
        float umfang = ReadNumber(IF_umfang);
        float άl = 0;
        float άr = 0;
        // ά keeps 90 only when no toggle is on; otherwise it is read from the chosen right angle's
        // field and may be 0 until the loop sets it.
        float ά = 90;
        // Each toggle marks the side whose field holds the hypotenuse, and the legs and angles
        // come from the other fields so that the same rules below fit every orientation. If
        // several toggles are on, a wins over b and b over c.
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
        // The loop runs until all eleven values are non-zero, and a pass can only fill values
        // whose inputs are already known, so chained results appear over several passes. After 51
        // passes it returns, leaving whatever was already written to the fields. For example, legs
        // 3 and 4 give a = 5, area 6, perimeter 12, height 2.4, q 1.8, p 3.2 and angles of about
        // 53.13 and 36.87, all in one pass.
        while (a == 0 || q == 0 || p == 0 || Ll == 0 || Lr == 0 || height == 0 || flaeche == 0 || umfang == 0 || άl == 0 || άr == 0 || ά == 0)
        {
            if (i > 50)
                return;
            i++;
            // An exception in a pass is swallowed, and the loop tries again up to the pass limit.
            try
            {
                // Each rule is guarded by its target still being 0, so the first rule in textual
                // order that applies sets the value. Here a comes from Pythagoras before any trig
                // rule is tried.
                if (a == 0 && Ll != 0 && Lr != 0)
                    a = Mathf.Sqrt((Ll * Ll) + (Lr * Lr));
                // Lr lies opposite άl, so Lr = 3 and άl = 30 give a = 3 / 0.5 = 6.
                if (a == 0 && Lr != 0 && άl != 0)
                    a = Lr / Sin(άl);
                if (a == 0 && Ll != 0 && άl != 0)
                    a = Ll / Cos(άl);
                if (a == 0 && Ll != 0 && άr != 0)
                    a = Ll / Sin(άr);
                if (a == 0 && Lr != 0 && άr != 0)
                    a = Lr / Cos(άr);
                // Area is hypotenuse times height over 2, so a = 2 * flaeche / height.
                if (a == 0 && flaeche != 0 && height != 0)
                    a = (2 * flaeche) / height;
                if (a == 0 && umfang != 0 && Ll != 0 && Lr != 0)
                    a = umfang - Ll - Lr;
                // Cathetus theorem: Ll² = a·q, e.g. Ll = 6 and q = 4 give a = 9.
                if (a == 0 && q != 0 && Ll != 0)
                    a = (Ll * Ll) / q;
                if (a == 0 && p != 0 && Lr != 0)
                    a = (Lr * Lr) / p;

                // A leg longer than the hypotenuse makes the square root NaN. NaN is not equal to
                // 0, so it counts as known and blocks the later rules for that value.
                if (Ll == 0 && a != 0 && Lr != 0)
                    Ll = Mathf.Sqrt((a * a) - (Lr * Lr));
                if (Ll == 0 && flaeche != 0 && Lr != 0)
                    Ll = (2 * flaeche) / Lr;
                // Ll is the hypotenuse of the small triangle formed by q and the height, so q =
                // 1.8 and height = 2.4 give Ll = 3.
                if (Ll == 0 && q != 0 && height != 0)
                    Ll = Mathf.Sqrt((q * q) + (height * height));
                if (Ll == 0 && a != 0 && άl != 0)
                    Ll = Cos(άl) * a;
                if (Ll == 0 && Lr != 0 && άl != 0)
                    Ll = Lr / Tan(άl);
                if (Ll == 0 && a != 0 && άr != 0)
                    Ll = Sin(άr) * a;
                if (Ll == 0 && Lr != 0 && άr != 0)
                    Ll = Tan(άr) * Lr;
                if (Ll == 0 && umfang != 0 && a != 0 && Lr != 0)
                    Ll = umfang - a - Lr;
                // Same cathetus theorem solved for Ll: a = 9, q = 4 give Ll = 6.
                if (Ll == 0 && a != 0 && q != 0)
                    Ll = Mathf.Sqrt(a * q);

                if (Lr == 0 && a != 0 && Ll != 0)
                    Lr = Mathf.Sqrt((a * a) - (Ll * Ll));
                if (Lr == 0 && flaeche != 0 && Ll != 0)
                    Lr = (2 * flaeche) / Ll;
                if (Lr == 0 && p != 0 && height != 0)
                    Lr = Mathf.Sqrt((p * p) + (height * height));
                if (Lr == 0 && a != 0 && άr != 0)
                    Lr = Cos(άr) * a;
                if (Lr == 0 && Ll != 0 && άr != 0)
                    Lr = Ll / Tan(άr);
                if (Lr == 0 && a != 0 && άl != 0)
                    Lr = Sin(άl) * a;
                if (Lr == 0 && Ll != 0 && άl != 0)
                    Lr = Tan(άl) * Ll;
                if (Lr == 0 && umfang != 0 && a != 0 && Ll != 0)
                    Lr = umfang - a - Ll;
                if (Lr == 0 && a != 0 && p != 0)
                    Lr = Mathf.Sqrt(a * p);

                // Either the hypotenuse with its height or the two legs give the area; for
                // example, a = 5 with height 2.4 gives 6.
                if (flaeche == 0 && a != 0 && height != 0)
                    flaeche = ((a * height) / 2);
                if (flaeche == 0 && Ll != 0 && Lr != 0)
                    flaeche = ((Ll * Lr) / 2);

                if (umfang == 0 && Ll != 0 && Lr != 0 && a != 0)
                    umfang = a + Ll + Lr;

                if (height == 0 && a != 0 && flaeche != 0)
                    height = (2 * flaeche) / a;
                if (height == 0 && Lr != 0 && p != 0)
                    height = Mathf.Sqrt((Lr * Lr) - (p * p));
                if (height == 0 && Ll != 0 && q != 0)
                    height = Mathf.Sqrt((Ll * Ll) - (q * q));
                // Altitude theorem: height² = q·p, e.g. q = 4 and p = 9 give height = 6.
                if (height == 0 && q != 0 && p != 0)
                    height = Mathf.Sqrt(q * p);

                if (q == 0 && Ll != 0 && height != 0)
                    q = Mathf.Sqrt((Ll * Ll) - (height * height));
                // The two segments add up to the hypotenuse, so q = a − p, for example 5 − 3.2 =
                // 1.8.
                if (q == 0 && a != 0 && p != 0)
                    q = a - p;
                if (q == 0 && height != 0 && p != 0)
                    q = (height * height) / p;
                if (q == 0 && Ll != 0 && a != 0)
                    q = (Ll * Ll) / a;

                if (p == 0 && Lr != 0 && height != 0)
                    p = Mathf.Sqrt((Lr * Lr) - (height * height));
                if (p == 0 && a != 0 && q != 0)
                    p = a - q;
                if (p == 0 && height != 0 && q != 0)
                    p = (height * height) / q;
                if (p == 0 && Lr != 0 && a != 0)
                    p = (Lr * Lr) / a;

                // The acute angles sum to 90, so one known angle gives the other directly before
                // any inverse trig rule is tried.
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

                // The right angle is forced to 90 on every pass, overriding anything typed into
                // its field.
                if (ά != 90)
                    ά = 90;
                // The underscored values reverse the input renaming and put each working value
                // back into the field it was read from under the active toggle. For example, with
                // toggle a, Lr goes back to side b and άl to beta.
                float _a = 0;
                float _Ll = 0;
                float _Lr = 0;
                float _άl = 0;
                float _άr = 0;
                float _ά = 0;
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


                // The fields are rewritten after every pass, so the values found so far stay
                // visible even if the loop later gives up.
                IF_Seite_c.text = _Lr.ToString();
                IF_Seite_b.text = _Ll.ToString();
                IF_Seite_a.text = _a.ToString();
                IF_alpha.text = _άl.ToString();
                IF_beta.text = _άr.ToString();
                IF_gamma.text = _ά.ToString();
                IF_flaeche.text = flaeche.ToString();
                IF_height.text = height.ToString();
                IF_umfang.text = umfang.ToString();
                IF_q.text = q.ToString();
                IF_p.text = p.ToString();

            }
            catch { }
        }
    }
    /// <summary>
    /// Empties every field, and ReadNumber then reads each one as 0, meaning unknown.
    /// </summary>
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
    /// These are degree wrappers around Mathf: Sin(30) is 0.5 and Asin(0.5) is 30. Ratios outside
    /// −1 to 1 make Asin and Acos return NaN.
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
    /// Empty text means unknown and becomes 0. float.Parse uses the current culture, so the decimal
    /// separator must match it, and non-numeric text throws FormatException.
    /// </summary>
    internal static float ReadNumber(TMP_InputField IF)
    {
        if (IF.text.Length == 0)
            return 0f;
        else
            return float.Parse(IF.text);
    }
}
