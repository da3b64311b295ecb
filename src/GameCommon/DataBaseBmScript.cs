/*
 * Holds the serializable records for background music, sound effects and system voices. Field
 * initializers run before each constructor body, and the constructors then write the same starting
 * values again. The one exception is SystemVoiceData, which replaces its null filename initializer
 * with a new four-slot array. BGMData keeps its intro and loop filenames in parallel six-slot
 * arrays.
 */
namespace GameCommon
{
    /// <summary>
    /// BGMデータ.
    /// </summary>
    [System.Serializable]
    public class BGMData
	{
        /// <summary>ループフラグ.</summary>
        public int loopFlag = 0;
        /// <summary>Introファイル名.</summary>
        public string[] filename_intro = new string[6];
        /// <summary>Loopファイル名.</summary>
        public string[] filename_loop = new string[6];
        /// <summary>Comment表示用.</summary>
        public string name = string.Empty;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BGMData()
        {
            // リセット.
            this.loopFlag = 0;
            // One loop fills both the intro filename slots and the loop filename slots with empty
            // strings. The bound 6 must match both array lengths, because both arrays are indexed
            // by the same a.
            for (int a = 0; a < 6; a++)
            {
                this.filename_intro[a] = string.Empty;
                this.filename_loop[a] = string.Empty;
            }
            this.name = string.Empty;

            return;
        }
    }

    /// <summary>
    /// SEデータ.
    /// </summary>
    [System.Serializable]
    public class SEData
	{
        /// <summary>使用するSE系統.</summary>
        public int trackNumber = 0;
        /// <summary>ボリューム.</summary>
        public float volume = 0.0f;
        /// <summary>インターバル(指定が無い場合は無視する).</summary>
        public float interval = 0.0f;
        /// <summary>ファイル名.</summary>
        public string filename = string.Empty;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public SEData()
        {
            // All four fields repeat their initializer values, so an SEData starts with track 0,
            // volume 0.0f, interval 0.0f and an empty filename.
            this.trackNumber = 0;
            this.volume = 0.0f;
            this.interval = 0.0f;
            this.filename = string.Empty;

            return;
        }
    }

    /// <summary>
    /// システムボイスデータ.
    /// </summary>
    [System.Serializable]
    public class SystemVoiceData
	{
        /// <summary>データソース　チャンネル指定.</summary>
        public int sourceType = 0;
        /// <summary>ファイル名.</summary>
        public string[] filename = null;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public SystemVoiceData()
        {
            // システムボイスデータリセット.
            this.sourceType = 0;

            // ファイル名リセット.
            this.filename = new string[4];
            for (int a = 0; a < 4 - 1; a++)
            {
                this.filename[a] = string.Empty;
            }

            return;
        }
    }
}
