/*
 * Shows the computer's helps from newest to oldest, one per text field. Deleted helps are shown in
 * red. Fields beyond the number of helps stay hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIComputreMenu : UIObjectMenu
{
    [SerializeField] private List<Text> texts;
    [SerializeField] private Computer computer;

    private Color textColor;

    private void Awake()
    {
        // The first text sets the normal colour, so the list must not be empty.
        textColor = texts[0].color;
    }

    public override void CloseMenu()
    {
        foreach (var text in texts)
        {
            text.gameObject.SetActive(false);
        }

        gameObject.SetActive(false);
    }

    public override void SetupMenu()
    {
        computer = (Computer)IO;

        for (int i = 0; i < texts.Count; i++)
        {
            // Stops when there are no helps left, so the remaining texts stay hidden.
            if (i + 1 > computer.GetHelps().Count) break;

            texts[i].gameObject.SetActive(true);
            // Index Count - (i + 1) reads from the end: with 5 helps, texts 0, 1 and 2 show helps
            // 4, 3 and 2.
            texts[i].text = computer.GetHelps()[computer.GetHelps().Count - (i + 1)].GetString();
            // Deleted helps are red, the others keep the texts' own colour.
            texts[i].color = computer.GetHelps()[computer.GetHelps().Count - (i + 1)].IsDelete() ? Color.red : textColor;
        }
    }

    protected override void UpdateMenu()
    {
        // Every text is hidden first, so a shorter help list leaves no old entries on screen.
        foreach (var text in texts)
        {
            text.gameObject.SetActive(false);
        }

        for (int i = 0; i < texts.Count; i++)
        {
            if (i + 1 > computer.GetHelps().Count) break;

            texts[i].gameObject.SetActive(true);
            texts[i].text = computer.GetHelps()[computer.GetHelps().Count - (i + 1)].GetString();
        }
    }
}
