/*
 * Runs one round of the game. Start initialises JB, deals a target card and a draggable card for
 * each count in JB.challenge into random free grid cells, and hooks the drop handler. Each frame,
 * a timeout clears the cards and ends the game through JB.EndGame(true). Once Notify has shown the
 * result, the scene waits timeDelay seconds and loads Start. statusEndGame and timeStartDelay are
 * static and shared between Notify and the per-frame checks.
 */
using UnityEngine;
using PhantomFactory;
using JBApp;
using System;
using System.Collections.Generic;

public class GameMain : MainBehaviour {

    /// <summary>
    /// Grid cells already taken in this scene, so no two cards share a cell.
    /// </summary>
    List<int> cellsRegistered = new List<int>();
    private static bool statusEndGame;
    private static DateTime timeStartDelay;
    /// <summary>
    /// Seconds to stay on the result before loading the Start scene.
    /// </summary>
    public float timeDelay;

	public void Start () {
        // The flag is static and outlives the previous scene, so it must be reset here. Otherwise
        // CheckNotifyEnd would act on the old result.
        statusEndGame = false;
		base.Start();
        JB.Init();
        DrawScreen();
	}
 
    void DrawScreen() {

        // Target cards are dealt before draggable ones. Each placement uses up a grid cell, so the
        // grid needs at least twice as many cells as challenge entries.
        foreach (int nDots in JB.challenge)
        {
            Card card = Card.GetInstance(Card.TYPE_DEST, nDots, JB.cardDiameter);
            card.PutOn(JB.canvas, CalculateCardPosition());
            card.SetDroppable();
        }

        foreach (int nDots in JB.challenge)
        {
            Card card = Card.GetInstance(Card.TYPE_FROM, nDots, JB.cardDiameter);
            card.PutOn(JB.canvas, CalculateCardPosition());
            card.SetDraggable();
        }

        Card.ListenDropEvent();

        JB.SetGameTimeStart();

       
    }


    Vector2 CalculateCardPosition()
    {
        int total = JB.areaGrid["cols"] * JB.areaGrid["rows"];
        // Picks a rank among the free cells, from 0 to free - 1. With 12 cells and 3 used, the
        // rank falls in 0..8. The loop walks to the free cell of that rank, takes it, and turns
        // the rank into an absolute cell index.
        int cellSorted = (int)Mathf.Round(UnityEngine.Random.value * (total - cellsRegistered.Count - 1));

        int position = -1;
        for (int i = 0; i < total; i++)
        {
            if (cellsRegistered.IndexOf(i) == -1)
            {
                position++;
            }
            if (cellSorted == position)
            {
                cellsRegistered.Add(i);
                cellSorted = i;
                break;
            }
        }

        // With 4 columns, cell 9 gives col 1 and row 2.
        int col = cellSorted % JB.areaGrid["cols"];
        int row = (int)Mathf.Floor(cellSorted / JB.areaGrid["cols"]);

        // The origin is at the screen centre, so the cell corner is offset by half the screen
        // size.
        float x0 = col * JB.cellWidth - JB.screenWidth / 2;
        float y0 = row * JB.cellHeight - JB.screenHeight / 2;

        // Starts from the cell centre and adds from 0 to half the slack between cell and card,
        // since Random.value lies in [0, 1].
        float x = x0 + JB.cellWidth / 2 + UnityEngine.Random.value * (JB.cellWidth - JB.cardDiameter) / 2;
        float y = y0 + JB.cellHeight / 2 + UnityEngine.Random.value * (JB.cellHeight - JB.cardDiameter) / 2;

        return new Vector2(x, y);


    }

    public static void Notify(bool missionCompleted)
    {

        // The message shown comes from the active user's flags: a win, a lost dot, or a plain
        // failure. The timestamp afterwards starts the delay before leaving the scene.
        App.User user = App.User.GetUserActive();

        if (user.missionCompleted)
        {   
            JBSound.Play("Win");
 
            GameObject.Find("GoodJob").GetComponent<Hidden>().Show();
        }
        else
        {
            JBSound.Play("GameOver");
            if (user.hasLostDot){   
                GameObject.Find("LostDot").GetComponent<Hidden>().Show();
            }
            else{
                GameObject.Find("Failed").GetComponent<Hidden>().Show();
            }
        }
        statusEndGame = true;
        timeStartDelay = System.DateTime.UtcNow;
    }
  
    protected override void Init()
    {
    }
    
    public void Update()
    {

        CheckTimeOver();
        CheckNotifyEnd();
    }

    void CheckNotifyEnd()
    {
        if (statusEndGame) {
            TimeSpan interval = System.DateTime.UtcNow - timeStartDelay;
            if (interval.TotalSeconds >= timeDelay)
            {
               JBApp.JB.LoadScene("Start");
            }
        }
    }

    void CheckTimeOver() {
        // Checked only while the round is not yet marked as ended.
        if (!statusEndGame) { 
            TimeSpan interval = System.DateTime.UtcNow - timeStart;
            if (interval.TotalSeconds >= JBApp.JB.gameTimeLimit)
            {

                // Every object tagged as a card is deactivated before the end time is recorded.
                ClearScreen();
                JB.SetGameTimeEnd();
                JBApp.JB.EndGame(true);
            }
        }
    }

    void ClearScreen() { 
        GameObject[] objs = GameObject.FindGameObjectsWithTag(PhantomFactory.Card.TAG);
        foreach (GameObject obj in objs)
        { 
            obj.SetActive(false);
        }
    }
}
