/// <summary>
/// One item that a question can be drawn from: a mode, song, band or task, with its solo and mute
/// flags, its odds of being drawn and, for bands, the bias that right and wrong answers move.
/// </summary>
public class Block{

    private string name;
    private int index;
    /// <summary>
    /// 1 mode, 2 song, 3 band, 4 task.
    /// </summary>
    private int type;

    private bool solo;
    private bool mute;
    private int odds;

    public int bias = 0;

    /// <summary>
    /// Starting odds make each list meet Global's quota: two modes of 50 (abStart 100), ten songs
    /// of 11 (songStart 110), four tasks of 25 (taskStart). Global sets bands[0] from eqStarts.
    /// </summary>
    public Block(string name, int index, int type){
        this.name = name;
        this.index = index;
        this.type = type;
        switch (type){
            case 1:
                odds = 50;
                break;
            case 2:
                odds = 11;
                break;
            case 4:
                odds = 25;
                break;
            default:
                odds = 10;
                break;
        }
    }

    public string GetName(){
        return name;
    }

    public bool GetSolo(){
        return solo;
    }

    public void SetSolo(bool b){
        solo = b;
    }

    public void ToggleSolo(){
        solo = !solo;
    }

    public bool GetMute(){
        return mute;
    }

    public void SetMute(bool b){
        mute = b;
    }

    public void ToggleMute(){
        mute = !mute;
    }

    public int GetOdds(){
        return odds;
    }

    public void SetOdds(int value){
        odds = value;
    }

    /// <summary>
    /// The odds in force for a draw: a muted item is never drawn.
    /// </summary>
    public int GetCurrentOdds(){
        if (mute)
            return 0;
        return odds;
    }
}
