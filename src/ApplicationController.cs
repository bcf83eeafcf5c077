/*
 * Acts as the hub that other components reach through app.controller to get the game, input,
 * rhythm and UI controllers. Each property searches this object and its children on first use and
 * caches the result. A null result is not cached, so a missing controller is searched for again on
 * every access.
 */
using UnityEngine;

public class ApplicationController : AppBehaviour
{
    private GameController _game;
    public GameController game
    {
        get
        {
            if (_game == null)
            {
                _game = GetComponentInChildren<GameController>();
            }
            
            return _game;
        }
    }
    
    private InputController _input;
    public InputController input
    {
        get
        {
            if (_input == null)
            {
                _input = GetComponentInChildren<InputController>();
            }
            
            return _input;
        }
    }

    private RythmController _rythm;
    public RythmController rythm
    {
        get
        {
            if (_rythm == null)
            {
                _rythm = GetComponentInChildren<RythmController>();
            }

            return _rythm;
        }
    }

    private UIController _ui;
    public UIController ui
    {
        get
        {
            if (_ui == null)
                _ui = GetComponentInChildren<UIController>();
            
            return _ui;
        }
    }
}
