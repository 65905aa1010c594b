/*
 * Holds one quiz's configuration read from XML. The constructor is handed an element but reads
 * every value from that element's parent, so the argument only locates the quiz node. Integers
 * come from int.Parse and flags from bool.Parse on trimmed text. A missing element makes Element
 * return null and .Value throw, and malformed text throws FormatException, so the node must supply
 * every field its version requires.
 */
using System;
using System.Xml.Linq;
using UnityEngine;

public class XMLData {
    /// <summary>
    /// Taken from the parent's number attribute rather than from a child element.
    /// </summary>
    public int quizNum;

    public string quizName;

    /// <summary>
    /// The 2 is replaced by the version element on every construction; the value then decides
    /// whether the uuid and the two thresholds are read.
    /// </summary>
    public int version = 2;

    /// <summary>
    /// These three keep their initial values, "null", 10 and 12, when the version is 1 or lower.
    /// </summary>
    public string uuid = "null";

    public int minCorrect = 10;

    public int minAttempts = 12;

    public bool cheers;

    public bool jeers;

    public bool hints;

    public bool stealth;

    /// <summary>
    /// Solo and mute pairs, one pair per choice: two AB modes, four tasks, ten songs and ten bands,
    /// the same counts RandWeight draws its indices from.
    /// </summary>
    public bool absolo;
    public bool abmute;
    public bool nonabsolo;
    public bool nonabmute;

    public bool core1solo;
    public bool core1mute;
    public bool core2solo;
    public bool core2mute;
    public bool delaysolo;
    public bool delaymute;
    public bool gainsolo;
    public bool gainmute;

    public bool song1solo;
    public bool song1mute;
    public bool song2solo;
    public bool song2mute;
    public bool song3solo;
    public bool song3mute;
    public bool song4solo;
    public bool song4mute;
    public bool song5solo;
    public bool song5mute;
    public bool song6solo;
    public bool song6mute;
    public bool song7solo;
    public bool song7mute;
    public bool song8solo;
    public bool song8mute;
    public bool song9solo;
    public bool song9mute;
    public bool song10solo;
    public bool song10mute;

    public bool band1solo;
    public bool band1mute;
    public bool band2solo;
    public bool band2mute;
    public bool band3solo;
    public bool band3mute;
    public bool band4solo;
    public bool band4mute;
    public bool band5solo;
    public bool band5mute;
    public bool band6solo;
    public bool band6mute;
    public bool band7solo;
    public bool band7mute;
    public bool band8solo;
    public bool band8mute;
    public bool band9solo;
    public bool band9mute;
    public bool band10solo;
    public bool band10mute;

    /// <summary>
    /// Every read goes through xElement.Parent, so an element with no parent throws on the first
    /// line.
    /// </summary>
    public XMLData(XElement xElement) {
        // int.Parse accepts surrounding whitespace by default, so the integers need no Trim, while
        // the name and the flags are trimmed.
        quizNum = int.Parse(xElement.Parent.Attribute("number").Value);
        version = int.Parse(xElement.Parent.Element("version").Value);
        quizName = xElement.Parent.Element("name").Value.Trim();
        // For version 1 or lower these three elements are not read, so such a node may leave them
        // out.
        if(version > 1) {
            uuid = xElement.Parent.Element("uuid").Value.Trim();
            minAttempts = int.Parse(xElement.Parent.Element("minattempts").Value);
            minCorrect = int.Parse(xElement.Parent.Element("mincorrect").Value);
        }
        // bool.Parse accepts true or false in any letter case once trimmed; anything else,
        // including an empty element, throws FormatException.
        cheers = bool.Parse(xElement.Parent.Element("cheers").Value.Trim());
        jeers = bool.Parse(xElement.Parent.Element("jeers").Value.Trim());
        hints = bool.Parse(xElement.Parent.Element("hints").Value.Trim());
        stealth = bool.Parse(xElement.Parent.Element("stealth").Value.Trim());
        absolo = bool.Parse(xElement.Parent.Element("absolo").Value.Trim());
        abmute = bool.Parse(xElement.Parent.Element("abmute").Value.Trim());
        nonabsolo = bool.Parse(xElement.Parent.Element("nonabsolo").Value.Trim());
        nonabmute = bool.Parse(xElement.Parent.Element("nonabmute").Value.Trim());

        // The task flags follow the folder order that RandWeight's SetWiseTask maps: Core1, Core2,
        // Delay, Gain.
        core1solo = bool.Parse(xElement.Parent.Element("core1solo").Value.Trim());
        core1mute = bool.Parse(xElement.Parent.Element("core1mute").Value.Trim());
        core2solo = bool.Parse(xElement.Parent.Element("core2solo").Value.Trim());
        core2mute = bool.Parse(xElement.Parent.Element("core2mute").Value.Trim());
        delaysolo = bool.Parse(xElement.Parent.Element("delaysolo").Value.Trim());
        delaymute = bool.Parse(xElement.Parent.Element("delaymute").Value.Trim());
        gainsolo = bool.Parse(xElement.Parent.Element("gainsolo").Value.Trim());
        gainmute = bool.Parse(xElement.Parent.Element("gainmute").Value.Trim());

        song1solo = bool.Parse(xElement.Parent.Element("song1solo").Value.Trim());
        song1mute = bool.Parse(xElement.Parent.Element("song1mute").Value.Trim());
        song2solo = bool.Parse(xElement.Parent.Element("song2solo").Value.Trim());
        song2mute = bool.Parse(xElement.Parent.Element("song2mute").Value.Trim());
        song3solo = bool.Parse(xElement.Parent.Element("song3solo").Value.Trim());
        song3mute = bool.Parse(xElement.Parent.Element("song3mute").Value.Trim());
        song4solo = bool.Parse(xElement.Parent.Element("song4solo").Value.Trim());
        song4mute = bool.Parse(xElement.Parent.Element("song4mute").Value.Trim());
        song5solo = bool.Parse(xElement.Parent.Element("song5solo").Value.Trim());
        song5mute = bool.Parse(xElement.Parent.Element("song5mute").Value.Trim());
        song6solo = bool.Parse(xElement.Parent.Element("song6solo").Value.Trim());
        song6mute = bool.Parse(xElement.Parent.Element("song6mute").Value.Trim());
        song7solo = bool.Parse(xElement.Parent.Element("song7solo").Value.Trim());
        song7mute = bool.Parse(xElement.Parent.Element("song7mute").Value.Trim());
        song8solo = bool.Parse(xElement.Parent.Element("song8solo").Value.Trim());
        song8mute = bool.Parse(xElement.Parent.Element("song8mute").Value.Trim());
        song9solo = bool.Parse(xElement.Parent.Element("song9solo").Value.Trim());
        song9mute = bool.Parse(xElement.Parent.Element("song9mute").Value.Trim());
        song10solo = bool.Parse(xElement.Parent.Element("song10solo").Value.Trim());
        song10mute = bool.Parse(xElement.Parent.Element("song10mute").Value.Trim());

        band1solo = bool.Parse(xElement.Parent.Element("band1solo").Value.Trim());
        band1mute = bool.Parse(xElement.Parent.Element("band1mute").Value.Trim());
        band2solo = bool.Parse(xElement.Parent.Element("band2solo").Value.Trim());
        band2mute = bool.Parse(xElement.Parent.Element("band2mute").Value.Trim());
        band3solo = bool.Parse(xElement.Parent.Element("band3solo").Value.Trim());
        band3mute = bool.Parse(xElement.Parent.Element("band3mute").Value.Trim());
        band4solo = bool.Parse(xElement.Parent.Element("band4solo").Value.Trim());
        band4mute = bool.Parse(xElement.Parent.Element("band4mute").Value.Trim());
        band5solo = bool.Parse(xElement.Parent.Element("band5solo").Value.Trim());
        band5mute = bool.Parse(xElement.Parent.Element("band5mute").Value.Trim());
        band6solo = bool.Parse(xElement.Parent.Element("band6solo").Value.Trim());
        band6mute = bool.Parse(xElement.Parent.Element("band6mute").Value.Trim());
        band7solo = bool.Parse(xElement.Parent.Element("band7solo").Value.Trim());
        band7mute = bool.Parse(xElement.Parent.Element("band7mute").Value.Trim());
        band8solo = bool.Parse(xElement.Parent.Element("band8solo").Value.Trim());
        band8mute = bool.Parse(xElement.Parent.Element("band8mute").Value.Trim());
        band9solo = bool.Parse(xElement.Parent.Element("band9solo").Value.Trim());
        band9mute = bool.Parse(xElement.Parent.Element("band9mute").Value.Trim());
        band10solo = bool.Parse(xElement.Parent.Element("band10solo").Value.Trim());
        band10mute = bool.Parse(xElement.Parent.Element("band10mute").Value.Trim());
    }
}
