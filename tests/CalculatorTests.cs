/*
 * Drives the scene's triangle calculator as a user would: it looks up CalculationManager fields by
 * name through reflection, types text into the input fields, runs the solver and parses each
 * output field back to compare it to two decimal places. Clearing must then empty every input
 * field under IF_p's parent.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine.UI;
using Xunit;

public class CalculatorTests : SceneTest
{
    CalculationManager calculator { get { return scene.calculationManager; } }

    /// <summary>
    /// GetField with only a name finds public fields alone, so each name passed in must match a
    /// public CalculationManager field exactly.
    /// </summary>
    object Field(string name) { return typeof(CalculationManager).GetField(name).GetValue(calculator); }

    void Type(string inputs)
    {
        // Inputs are space-separated name=value pairs, so "IF_Seite_a=3 IF_Seite_b=4" sets two
        // fields; a value cannot hold a space, and anything after a second '=' is dropped.
        foreach (string[] input in inputs.Split(' ').Select(pair => pair.Split('=')))
            ((TMP_InputField)Field(input[0])).text = input[1];
    }

    [Theory]
    [InlineData("toggl_c", "IF_Seite_a=3 IF_Seite_b=4", "IF_Seite_c=5 IF_alpha=36.87 IF_beta=53.13 IF_gamma=90 IF_height=2.4 IF_flaeche=6 IF_umfang=12 IF_q=3.2 IF_p=1.8")]
    [InlineData("toggl_a", "IF_Seite_b=3 IF_Seite_c=4", "IF_Seite_a=5 IF_alpha=90 IF_beta=36.87 IF_gamma=53.13")]
    [InlineData("toggl_b", "IF_Seite_b=5 IF_alpha=36.87", "IF_Seite_a=3 IF_Seite_c=4 IF_alpha=36.87 IF_gamma=53.13")]
    public void SolvesARightTriangleForEachHypotenuseAndClears(string hypotenuse, string given, string expected)
    {
        ((Toggle)Field(hypotenuse)).isOn = true;
        Type(given);
        calculator.CalculateRectangulareTriangle();
        foreach (string[] result in expected.Split(' ').Select(pair => pair.Split('=')))
            Assert.Equal(float.Parse(result[1]), float.Parse(((TMP_InputField)Field(result[0])).text), 2);

        calculator.clear();
        Assert.All(calculator.IF_p.transform.parent.GetComponentsInChildren<TMP_InputField>(), field => Assert.Equal("", field.text));
    }

    [Fact]
    public void StopsWhenTheInputsCannotDetermineTheTriangle()
    {
        calculator.toggl_c.isOn = true;
        Type("IF_alpha=30");
        calculator.CalculateRectangulareTriangle();
        Assert.Equal("0", calculator.IF_Seite_c.text);
        Assert.Equal("60", calculator.IF_beta.text);

        Type("IF_Seite_a=three");
        Assert.Throws<FormatException>(() => calculator.CalculateRectangulareTriangle());
    }
}
