/*
 * Builds a fixed list of four-color palettes from hex strings once, in the static constructor, and
 * exposes them as colorSets. HexToColor parses three two-digit hex channels of each string into a
 * Color. GenerateColorSets turns each HexSet into a ColorSet and keeps the list order.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public static class Palettes
{
    // utility struct
    private struct HexSet
    {
        public HexSet(string s1, string s2, string s3, string s4)
        { main = s1; buildings = s2; circuits = s3; units = s4; }
        public string main;
        public string buildings;
        public string circuits;
        public string units;
    }

    // colors given as hex codes
    private static HexSet amber = new HexSet("AA5739", "973253", "AA7939", "277552");
    private static HexSet grass = new HexSet("AA83B9", "AA7639", "AA9D39", "323975");
    private static HexSet meadow = new HexSet("91A437", "AAA039", "609733", "6F256F");
    private static HexSet teal = new HexSet("2A7C46", "709C34", "26596A", "AA4B39");
    private static HexSet ocean = new HexSet("29506D", "277553", "343477", "AA7A39");
    private static HexSet lavender = new HexSet("7D64A4", "696EA7", "985B9E", "F1E689");
    private static HexSet rose = new HexSet("DC7D95", "A75F9E", "F1AB89", "9DD479");
    private static HexSet sunlight = new HexSet("DCAF3B", "DC913B", "DCC93B", "384397");

    private static List<HexSet> hexSets;
    /// <summary>
    /// This list is public and mutable. Its order matches the order in which palettes are added
    /// below, so an index always picks the same palette.
    /// </summary>
    public static List<ColorSet> colorSets;

    static Palettes()
    {
        List<HexSet> collected = new List<HexSet>();
        collected.Add(amber);
        collected.Add(grass);
        collected.Add(meadow);
        collected.Add(teal);
        collected.Add(ocean);
        collected.Add(lavender);
        collected.Add(rose);
        collected.Add(sunlight);

        hexSets = collected;
        colorSets = GenerateColorSets(hexSets);
    }

    /// <summary>
    /// Reads only the first six characters. A shorter string makes Substring throw, and non-hex
    /// digits make Int32.Parse throw.
    /// </summary>
    private static Color HexToColor(string hex)
    {
        string hex1 = hex.Substring(0, 2);
        string hex2 = hex.Substring(2, 2);
        string hex3 = hex.Substring(4, 2);

        int nrgb1 = Int32.Parse(hex1, System.Globalization.NumberStyles.HexNumber);
        int nrgb2 = Int32.Parse(hex2, System.Globalization.NumberStyles.HexNumber);
        int nrgb3 = Int32.Parse(hex3, System.Globalization.NumberStyles.HexNumber);

        // Scales 0–255 into 0–1; for example, hex 80 parses to 128, giving about 0.502.
        float fr = nrgb1 / 255f;
        float fg = nrgb2 / 255f;
        float fb = nrgb3 / 255f;

        // The three-argument Color constructor leaves alpha at 1, so every palette color is
        // opaque.
        return new Color(fr, fg, fb);
    }

    // generate ColorSets from the string lists
    private static List<ColorSet> GenerateColorSets(List<HexSet> sets)
    {
        List<ColorSet> cols = new List<ColorSet>();
        foreach (var set in sets)
        {
            Color c1 = HexToColor(set.main);
            Color c2 = HexToColor(set.buildings);
            Color c3 = HexToColor(set.circuits);
            Color c4 = HexToColor(set.units);
            ColorSet newColSet = new ColorSet(c1, c2, c3, c4);
            cols.Add(newColSet);
        }
        return cols;
    }
}
