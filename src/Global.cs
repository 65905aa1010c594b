using System.Collections.Generic;
using UnityEngine;


public class Global{

    private static Global instance;

    /// <summary>
    /// Selects songs[0] or songs[1] for every song helper, which index songs with it directly, so
    /// it must be 0 or 1 before any of them run.
    /// </summary>
    private int songGroup;
    /// <summary>
    /// Stored and returned only; no other member of this class reads it.
    /// </summary>
    private int currentTask;

    public List<Block> modes;
    public List<Block> tasks;

    private bool debug;
    private bool isQuizzing;
    private bool damaged;

    /// <summary>
    /// Index 0 holds full mixes and index 1 holds instrument stems; songGroup selects which one
    /// the song helpers use.
    /// </summary>
    public List<Block>[] songs = new List<Block>[2];
    /// <summary>
    /// Only bands[0] takes part in odds, bias, solo and win checks here; bands[1] to bands[3] are
    /// only filled in the constructor.
    /// </summary>
    public List<Block>[] bands = new List<Block>[4];


    //Quota %
    private int taskStart = 25;
    /// <summary>
    /// The *Win quotas are compared with sums of current odds in CheckForPlayerWin; the *Start
    /// values are subtracted in the Get*Odds totals and divide the sums in the fill helpers.
    /// </summary>
    private int abWin = 50;
    private int abStart = 100;
    private int songWin = 60;
    private int songStart = 110;
    //Quota % for EQ
    private int eqWin = 250;
    private int eqStart = 335;
    /// <summary>
    /// Starting odds for bands[0], applied by position in the constructor; they sum to
    /// 10+10+20+50+60+50+50+50+25+10 = 335, matching eqStart, so GetEQFill reads 1 - 0.5*335/335 =
    /// 0.5 if GetOdds returns what SetOdds stored.
    /// </summary>
    private int[] eqStarts = new int[]{10,10,20,50,60,50,50,50,25,10 };

    /// <summary>
    /// One flag per index 0..9; GetBlockClicks reports true while any of them is set.
    /// </summary>
    private bool[] blockClicks = new bool[10];

    /// <summary>
    /// Minimum bias every bands[0] entry needs before CheckForPlayerWin can pass; SetDebug switches
    /// it between 3 and 10.
    /// </summary>
    private int winBias = 10;

    private string version = "23.9.8";

    /// <summary>
    /// Private, so the only instance comes from GetInstance; in every list the second Block
    /// argument equals the entry's position, which is the index the solo, weight and update helpers
    /// take.
    /// </summary>
    private Global(){
        //Song
        songs[0] = new List<Block>();
        songs[0].Add(new Block("AC/DC", 0, 2));
        songs[0].Add(new Block("Dallas Wind Symphony", 1, 2));
        songs[0].Add(new Block("Donald Fagen", 2, 2));
        songs[0].Add(new Block("Alison Krause", 3, 2));
        songs[0].Add(new Block("Chuck Loeb", 4, 2));
        songs[0].Add(new Block("Bobby Mack", 5, 2));
        songs[0].Add(new Block("John Mellencamp", 6, 2));
        songs[0].Add(new Block("Pink Noise", 7, 2));
        songs[0].Add(new Block("Rage Against the Machine", 8, 2));
        songs[0].Add(new Block("Tool", 9, 2));

        songs[1] = new List<Block>();
        songs[1].Add(new Block("Acoustic Guitar 1", 0,2));
        songs[1].Add(new Block("Acoustic Guitar 2", 1,2));
        songs[1].Add(new Block("Drum Kit", 2,2));
        songs[1].Add(new Block("Electric Guitar", 3,2));
        songs[1].Add(new Block("Kick", 4,2));
        songs[1].Add(new Block("Organ", 5,2));
        songs[1].Add(new Block("Rhodes", 6,2));
        songs[1].Add(new Block("Pink Noise", 7,2));
        songs[1].Add(new Block("Snare", 8,2));
        songs[1].Add(new Block("Lead Vocal", 9,2));
        //EQ Effect
        bands[0] = new List<Block>();
        bands[0].Add(new Block("none", 0,3));
        bands[0].Add(new Block("phase", 1,3));
        bands[0].Add(new Block("mono", 2, 3));
        bands[0].Add(new Block("left", 3, 3));
        bands[0].Add(new Block("swap", 4, 3));
        bands[0].Add(new Block("right", 5, 3));
        bands[0].Add(new Block("eq", 6, 3));
        bands[0].Add(new Block("gain", 7, 3));
        bands[0].Add(new Block("hiss", 8, 3));
        bands[0].Add(new Block("hum", 9, 3));
        // eqStarts is read by the same position, so it needs at least as many entries as bands[0]
        // has, ten here.
        for (int i = 0; i < bands[0].Count; i++){
            bands[0][i].SetOdds(eqStarts[i]);
        }
        //SFX Type
        bands[1] = new List<Block>();
        bands[1].Add(new Block("none", 0,3));
        bands[1].Add(new Block("ddl", 1,3));
        bands[1].Add(new Block("dyn", 2, 3));
        bands[1].Add(new Block("eq", 3, 3));
        bands[1].Add(new Block("hpf", 4, 3));
        bands[1].Add(new Block("lpf", 5, 3));
        bands[1].Add(new Block("pitch", 6, 3));
        bands[1].Add(new Block("thd", 7, 3));
        bands[1].Add(new Block("verb", 8, 3));
        bands[1].Add(new Block("vital", 9, 3));
        //SFX F/X
        bands[2] = new List<Block>();
        bands[2].Add(new Block("0", 0,3));
        bands[2].Add(new Block("1", 1,3));
        bands[2].Add(new Block("2", 2, 3));
        bands[2].Add(new Block("4", 3, 3));
        bands[2].Add(new Block("8", 4, 3));
        bands[2].Add(new Block("16", 5, 3));
        bands[2].Add(new Block("32", 6, 3));
        bands[2].Add(new Block("64", 7, 3));
        bands[2].Add(new Block("128", 8, 3));
        bands[2].Add(new Block("256", 9, 3));
        //SFX Mix
        bands[3] = new List<Block>();
        bands[3].Add(new Block("+1", 0,3));
        bands[3].Add(new Block("0", 1,3));
        bands[3].Add(new Block("-1", 2, 3));
        bands[3].Add(new Block("-3", 3, 3));
        bands[3].Add(new Block("-6", 4, 3));
        bands[3].Add(new Block("-10", 5, 3));
        bands[3].Add(new Block("-20", 6, 3));
        bands[3].Add(new Block("-30", 7, 3));
        bands[3].Add(new Block("-40", 8, 3));
        bands[3].Add(new Block("-50", 9, 3));

        modes = new List<Block>();
        modes.Add(new Block("Non-AB", 0, 1));
        modes.Add(new Block("AB", 1, 1));

        tasks = new List<Block>();
        tasks.Add(new Block("Core1", 0, 4));
        tasks.Add(new Block("Core2", 1, 4));
        tasks.Add(new Block("Delay", 2, 4));
        tasks.Add(new Block("Gain", 3, 4));
    }

    public void SetTask(int index){
        currentTask = index;
    }

    public int GetTask(){
        return currentTask;
    }

    public void SetSongGroup(int index){
         songGroup = index;
    }

    public int GetSongGroup(){
        return songGroup;
    }

    /// <summary>
    /// Any index outside the list matches no entry, so every solo in the current group is cleared.
    /// </summary>
    public void ClearSongSolos(int index){
        for (int i = 0; i < songs[songGroup].Count; i++){
            if (i != index)
                songs[songGroup][i].SetSolo(false);
        }
    }

    /// <summary>
    /// Keeps the first soloed entry and clears every solo after it, leaving at most one; with solos
    /// at 2 and 5, entry 5 is cleared and 2 stays.
    /// </summary>
    public void ClearLaterSongSolos(){
        bool found = false;
        for (int i = 0; i < songs[songGroup].Count; i++){
            if (found)
                songs[songGroup][i].SetSolo(false);
            else if (songs[songGroup][i].GetSolo())
                found = true;
        }
    }

    /// <summary>
    /// Same rule as ClearSongSolos, applied to bands[0].
    /// </summary>
    public void ClearEQSolos(int index){
        for (int i = 0; i <bands[0].Count; i++){
            if (i != index)
                bands[0][i].SetSolo(false);
        }
    }

    /// <summary>
    /// Keeps only the first soloed bands[0] entry, as ClearLaterSongSolos does for songs.
    /// </summary>
    public void ClearLaterEQSolos(){
        bool found = false;
        for (int i = 0; i < bands[0].Count; i++){
            if (found)
                bands[0][i].SetSolo(false);
            else if (bands[0][i].GetSolo())
                found = true;
        }
    }

    /// <summary>
    /// Clears every mode solo except index; an out-of-range index clears both.
    /// </summary>
    public void ClearABSolos(int index){
        for (int i = 0; i < modes.Count; i++){
            if (i != index)
                modes[i].SetSolo(false);
        }
    }

    /// <summary>
    /// Clears every task solo except index; an out-of-range index clears all four.
    /// </summary>
    public void ClearTaskSolos(int index){
        for (int i = 0; i < tasks.Count; i++){
            if (i != index)
                tasks[i].SetSolo(false);
        }
    }

    /// <summary>
    /// Keeps the first soloed mode; with two modes this can only clear index 1.
    /// </summary>
    public void ClearLaterABSolos(){
        bool found = false;
        for (int i = 0; i < modes.Count; i++){
            if (found)
                modes[i].SetSolo(false);
            else if (modes[i].GetSolo())
                found = true;
        }
    }

    public void UpdateCurrentABOdds(){
        for (int i = 0; i < modes.Count; i++){
        }
    }

    public void UpdateCurrentTaskOdds(){
        for (int i = 0; i < tasks.Count; i++){
        }
    }

    public void UpdateCurrentEQOdds(){
        for (int i = 0; i < bands[0].Count; i++){
        }
    }

        public void UpdateCurrentSongOdds(){
        for (int i = 0; i < songs[songGroup].Count; i++){
        }
    }


    ///==========v TOTALS FUNCTIONS v

    public int GetTaskChances(){
        // Sum of current odds over all tasks, the full range that the weights below divide up.
        int total = 0;
        for (int i = 0; i < tasks.Count; i++){
            total = total + tasks[i].GetCurrentOdds();
        }
        return total;
    }

    /// <summary>
    /// Sum of base odds less taskStart, so it reads zero when the tasks' odds add up to exactly 25.
    /// </summary>
    public int GetTaskOdds(){
        int total = 0;
        for (int i = 0; i < tasks.Count; i++){
            total = total + tasks[i].GetOdds();
        }
        return total-taskStart;
    }

    /// <summary>
    /// Prefix sum of current odds over entries before index: with current odds 5, 3, 2 the weights
    /// are 0, 5, 8, and index Count gives the full chances total of 10; index above Count throws.
    /// </summary>
    public int GetTaskWeight(int index){
        int total = 0;
        for (int i = 0; i < index; i++){
            total = total + tasks[i].GetCurrentOdds();
        }
        return total;
    }

    /// <summary>
    /// Sum of current odds over both modes; CheckForPlayerWin needs it below abWin.
    /// </summary>
    public int GetABChances(){
        int total = 0;
        for (int i = 0; i < modes.Count; i++){
            total = total + modes[i].GetCurrentOdds();
        }
        return total;
    }

    /// <summary>
    /// Base odds of both modes less abStart.
    /// </summary>
    public int GetABOdds(){
        int total = 0;
        for (int i = 0; i < modes.Count; i++){
            total = total + modes[i].GetOdds();
        }
        return total-abStart;
    }

    /// <summary>
    /// Prefix sum of mode current odds before index, as GetTaskWeight does.
    /// </summary>
    public int GetABWeight(int index){
        int total = 0;
        for (int i = 0; i < index; i++){
            total = total + modes[i].GetCurrentOdds();
        }
        return total;
    }


    /// <summary>
    /// Sum of current odds over the song group chosen by songGroup.
    /// </summary>
    public int GetSongChances(){
        int total = 0;
        for (int i = 0; i < songs[songGroup].Count; i++){
            total = total + songs[songGroup][i].GetCurrentOdds();
        }
        return total;
    }

    /// <summary>
    /// Base odds of the current song group less songStart.
    /// </summary>
    public int GetSongOdds(){
        int total = 0;
        for (int i = 0; i < songs[songGroup].Count; i++){
            total = total + songs[songGroup][i].GetOdds();
        }
        return total-songStart;
    }

    /// <summary>
    /// Prefix sum over the catalogue chosen by songGroup, so the result changes if SetSongGroup is
    /// called between rolls.
    /// </summary>
    public int GetSongWeight(int index){
        int total = 0;
        for (int i = 0; i < index; i++){
            total = total + songs[songGroup][i].GetCurrentOdds();
        }
        return total;
    }

    /// <summary>
    /// Sum of current odds over bands[0]; it must stay below eqWin for a win.
    /// </summary>
    public int GetEQChances(){
        int total = 0;
        for (int i = 0; i < bands[0].Count; i++){
            total = total + bands[0][i].GetCurrentOdds();
        }
        return total;
    }

    /// <summary>
    /// Base odds of bands[0] less eqStart, zero right after construction under the eqStarts sums.
    /// </summary>
    public int GetEQOdds(){
        int total = 0;
        for (int i = 0; i < bands[0].Count; i++){
            total = total + bands[0][i].GetOdds();
        }
        return total-eqStart;
    }

    /// <summary>
    /// Prefix sum of bands[0] current odds before index.
    /// </summary>
    public int GetEQWeight(int index){
        int total = 0;
        for (int i = 0; i < index; i++){
            total = total + bands[0][i].GetCurrentOdds();
        }
        return total;
    }

    ///==========^ TOTALS FUNCTIONS ^

    /// <summary>
    /// A right answer raises the band's bias and lowers the odds of its band, song, mode and task by
    /// one; a wrong one does the opposite. Odds never fall below 1.
    /// </summary>
    public bool UpdateWeights(int index, int s, int m, int t, bool yay){
        // A right answer gives step -1, so bias rises by one and odds fall by one but are held at
        // 1: odds 1 stay 1, while a wrong answer takes odds 4 to 5.
        int step = yay ? -1 : 1;
        bands[0][index].bias -= step;
        // s indexes the group songGroup selects now, so changing the group between draw and update
        // shifts a different song.
        Block[] drawn = { bands[0][index], songs[songGroup][s], modes[m], tasks[t] };
        foreach (Block block in drawn){
            block.SetOdds(System.Math.Max(1, block.GetOdds() + step));
        }
        // Returns true on every path that does not throw.
        return true;
    }

    // returns task index but doesn't change anything.
    public int CheckForTaskSolo(int index){
        // The first soloed task wins over index; with no solo the given index comes back
        // unchanged.
        for (int i = 0; i < tasks.Count; i++){
            if (tasks[i].GetSolo()){
                Debug.Log("Solo | Task: " + i);
                return i;
            }
        }
        return index;
    }

    public int CheckForABSolo(int index){
        // First soloed mode overrides index, otherwise index is returned.
        for (int i = 0; i < modes.Count; i++){
            if (modes[i].GetSolo()){
                Debug.Log("Solo | Mode: " + i);
                return i;
            }
        }
        return index;
    }

    public int CheckForSongSolo(int index){
        // Searches only the current song group, so a solo in the other group is ignored.
        for (int i = 0; i < songs[songGroup].Count; i++){
            if (songs[songGroup][i].GetSolo()){
                Debug.Log("Solo | Song: " + i);
                return i;
            }
        }
        return index;
    }

    public int CheckForEQSolo(int index){
        // First soloed bands[0] entry overrides index, otherwise index is returned.
        for (int i = 0; i < bands[0].Count; i++){
            if (bands[0][i].GetSolo()){
                Debug.Log("Solo | Band: " + i);
                return i;
            }
        }
        return index;
    }

    public bool CheckForPlayerWin(){
        int totalAB = GetABChances();
        int totalSong = GetSongChances();
        int totalEQ = GetEQChances();
        bool temp = false;
        // Each sum must be strictly below its quota: AB chances of 49 pass abWin 50, while 50
        // fail; task chances are not checked.
        if (totalAB < abWin && totalSong < songWin && totalEQ < eqWin)
            temp = true;

        // Besides the quotas, every bands[0] entry must have a bias of at least winBias.
        for (int i = 0; i < bands[0].Count; i++){
            // The loop does not stop early; any one short bias is enough to keep the result false.
            if (bands[0][i].bias < winBias)
                temp = false;
        }

        return temp;
    }

    public float GetABFill(){
        float value = 0.5f;
        int total = 0;
        for (int i = 0; i < modes.Count; i++){
            total = total + modes[i].GetOdds();
        }
        // 0.5f makes the division floating point; total 0 gives 1, total equal to abStart gives
        // 0.5, twice abStart gives 0, and larger totals give negative values, which are not
        // clamped.
        value = 0.5f*total/abStart;
        return 1-value;
    }

    public float GetSongFill(){
        float value = 0.5f;
        int total = 0;
        for (int i = 0; i < songs[songGroup].Count; i++){
            total = total + songs[songGroup][i].GetOdds();
        }
        // Same scale against songStart, over the current song group only.
        value = 0.5f*total/songStart;
        return 1-value;
    }

    public float GetEQFill(){
        float value = 0.5f;
        int total = 0;
        for (int i = 0; i < bands[0].Count; i++){
            total = total + bands[0][i].GetOdds();
        }
        // Same scale against eqStart: the 335 starting total reads 0.5.
        value = 0.5f*total/eqStart;
        return 1-value;
    }

    public float GetEQFills(int index){
        float value = 0.5f;
        // current is a float, so bias/20 is not truncated: bias 3 gives 0.65, and bias 10 reaches
        // the 1.0 cap.
        float current = bands[0][index].bias;
        value = value + (current)/20;
        // Values are clamped to the range 0 to 1, so bias -4 gives 0.3 and bias -10 or lower gives
        // 0.
        if (value > 1.0f) value = 1.0f;
        if (value < 0.0f) value = 0.0f;
        return value;
    }

    public void SetDebug(bool b){
        // Debug lowers the required bias to 3, which GetEQFills shows as 0.65 rather than a full
        // bar.
        debug = b;
        if (debug)
            winBias = 3;
        else
            winBias = 10;
    }

    public bool GetDebug(){
        return debug;
    }

    public string GetVersion(){
        return version;
    }

    public async void SetBlockClicks(int index, bool b){
        // async void returns to the caller at once, so the flag changes about 0.1 s later and a
        // GetBlockClicks call made right away still sees the old value.
        await System.Threading.Tasks.Task.Delay(System.TimeSpan.FromSeconds(0.1));
        // index must be 0..9, since blockClicks has ten entries.
        blockClicks[index] = b;
    }

    public bool GetBlockClicks(){
        // True while any of the ten flags is set.
        return (blockClicks[0] || blockClicks[1] || blockClicks[2] || blockClicks[3] || blockClicks[4] || blockClicks[5] || blockClicks[6] || blockClicks[7] || blockClicks[8] || blockClicks[9]);
    }

    public void SetQuizzing(bool b){
        isQuizzing = b;
        // Starting a quiz resets damaged; ending one leaves it as it was.
        if (b)
            damaged = false;
    }

    public bool GetQuizzing(){
        return isQuizzing;
    }

    public void SetDamaged(bool b){
        damaged = b;
    }

    public bool GetDamaged(){
        return damaged;
    }

    public static Global GetInstance(){
        // The first call builds every catalogue; later calls return that same object.
        if (instance == null){
            instance = new Global();
        }
        return instance;
    }






}
