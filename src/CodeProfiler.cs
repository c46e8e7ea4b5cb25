using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using System.Text;
using Debug = UnityEngine.Debug;

public class CodeProfiler : MonoBehaviour
{
			const int COL_WIDTH = 10;
			const int MS_PER_SAMPLE = 5000;
	
			static readonly string headerFormat = string.Format ("{{0,-{0}}}{{1,-{0}}}{{2,-{0}}}{{3,-{0}}}{{4,-{0}}}\n", COL_WIDTH);
			static readonly string recordFormat = string.Format ("{{0,-{0}}}{{1,{0}:0.000%}}{{2,{0}:0.000ms}}{{3,{0}:0.000}}{{4,{0}:0.000ms}}\n", COL_WIDTH);
	
			readonly Rect displayRect = new Rect (10f, 10f, 400f, 300f);
	
			static StringBuilder displayText;
			static Dictionary<string, ProfilerRecording> recordings;
			static Stack<ProfilerRecording> stack;
			static bool running;
			static int frameCount;
			static CodeProfiler instance;
	
			static Stopwatch stopwatch;
	
			#region Singleton and enabling

			/// <summary>
			/// Makes sure there is an instance of the Profiler attached to a GameObject active in the scene
			/// if there isn't already one
			/// </summary>
			static void CreateInstance ()
			{
				if (instance != null) {
					return;
				}
		
				GameObject gameObject = new GameObject ("__Profiler__");
		
				// Sets required instance variables
				SetInstance (gameObject.AddComponent<CodeProfiler> ());
			}
	
			/// <summary>
			/// Sets required instance variables if possible, clearing them first if this instance is new
			/// 
			/// Will first validate that there is no existing different Profilier (singleton check)
			/// </summary>
			/// <returns>The instance.</returns>
			/// <param name="inst">Instance.</param>
			static bool SetInstance (CodeProfiler inst)
			{
				if (instance != null && instance != inst) {
					return false;
				}
		
				if (instance == inst) {
					return true;
				}
		
				recordings = new Dictionary<string, ProfilerRecording> (100);
				displayText = new StringBuilder ("\n\nTaking initial readings...");
				stopwatch = new Stopwatch ();
				stack = new Stack<ProfilerRecording> (100);
				running = true;
				instance = inst;
		
				return true;
			}
	
			static void ClearInstance (CodeProfiler inst)
			{
				if (instance != inst) {
					return;
				}
		
				recordings = null;
				displayText = null;
				stopwatch = null;
				instance = null;
				running = false;
			}
	
			void OnEnable ()
			{
				if (!SetInstance (this)) {
					DestroyImmediate (this);
				} else {
					StartCoroutine (UpdateCoroutine ());
				}
			}
	
			void OnDisable ()
			{
				StopAllCoroutines ();
				ClearInstance (this);
			}

			#endregion

			#region static util methods
	
			/// <summary>
			/// Begin profiling the specified code block in the frame using some string identifier
			/// Multiple recordings can be done with the same identifier, they will be aggregated
			/// </summary>
			/// <param name="id">Some string identifier</param>
			public static void Begin (string id)
			{
				if (!running) {
					CreateInstance ();
				}
		
				if (string.IsNullOrEmpty (id)) {
					Debug.LogWarning ("Empty profiler id!");
					id = "<null>";
				}
		
				ProfilerRecording recording = null;
				if (!recordings.TryGetValue (id, out recording)) {
					recording = new ProfilerRecording (id);
					recordings [id] = recording;
				}
		
				recording.Start ();
				stack.Push (recording);
			}
	
			/// <summary>
			/// End profiling the specified block
			/// Support for end mark with param to support mark pairing in debug
			/// </summary>
			public static void End ()
			{
				ProfilerRecording recording = stack.Pop ();
				recording.Stop ();
			}
	
			public static void End (string id)
			{
				End ();
			}
	
			#endregion

			#region - display

			/// <summary>
			/// Main update loop during which the profiling data is aggregated and displayed
			/// </summary>
			/// <returns>The coroutine.</returns>
			static IEnumerator UpdateCoroutine ()
			{
				while (running) {
					if (!stopwatch.IsRunning) {
						stopwatch.Start ();
					}
			
					while (stopwatch.ElapsedMilliseconds < MS_PER_SAMPLE) {
						if (stack.Count != 0) {
							Debug.LogWarning (string.Format ("Unmatched Begin() and End()? stack count={0}", stack.Count));
						}
				
						frameCount++;
						yield return null;
					}
			
					stopwatch.Stop ();
					int totalMS = (int)stopwatch.ElapsedMilliseconds;
					double avgMS = (double)totalMS / frameCount;
					double fps = 1000.0 / avgMS; 

					// Build display text
					displayText.Length = 0;
					displayText.AppendFormat ("Avg frame time: {0:0.#}ms, {1:0.#}fps\n", avgMS, fps);
					displayText.AppendFormat (headerFormat, "Label", "Total", "MS/frame", "Calls/fra", "MS/call");
			
					foreach (ProfilerRecording rec in recordings.Values) {
						int recMS = rec.totalMilliseconds;
						double pctFrame = (double)recMS / (double)totalMS;
						double msFrame = (double)recMS / (double)frameCount;
						double msCall = rec.iterations > 0 ? (double)recMS / (double)rec.iterations : 0;
						double avgPerFrame = (double)rec.iterations / (double)frameCount;
				
						displayText.AppendFormat (recordFormat, rec.name, pctFrame, msFrame, avgPerFrame, msCall);
				
						rec.Reset ();
					}
			
					Debug.Log (displayText.ToString ());

					frameCount = 0;
					stopwatch.Reset ();
				}
			}

			#endregion
	
			/// <summary>
			/// Inner code profiling record
			/// </summary>
			sealed class ProfilerRecording : Stopwatch
			{
				public string name;
				public int totalMilliseconds;
				public int iterations;

				public ProfilerRecording (string id)
				{
					name = id;
				}

				/// <summary>
				/// Same as Stopwatch.Start except we also count the iteration
				/// </summary>
				public new void Start ()
				{
					iterations++;
					base.Start ();
				}
		
				/// <summary>
				/// Same as Stopwatch.Stop except we accumulate the used time
				/// </summary>
				public new void Stop ()
				{
					totalMilliseconds += Mathf.Max (1, (int)ElapsedMilliseconds);
					base.Reset ();
				}
		
				/// <summary>
				/// Reset all the recordings
				/// </summary>
				public new void Reset ()
				{
					totalMilliseconds = 0;
					iterations = 0;
					base.Reset ();
				}
			}
}
