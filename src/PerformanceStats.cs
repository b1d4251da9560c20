/*
 * Keeps a running mean of per-frame FPS and, after 30 seconds, prints it once with device and
 * memory details.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Profiling;

/// <summary>
/// Cumulative Moving Average (CMA): Mean Data Collection
/// </summary>
public class PerformanceStats : MonoBehaviour
{
    string user;
    int fps;
    string gpuName;
    int memeryUsage;
    GameObject []meshes;

    int qty;
    float currentAvgFPS;
    float collectDataTimer;

   public Button sendButton;
   long totalBytesOfMemoryUsed;
   bool sendIt = false;

    void Update()
    {
        // The timer freezes after the report, so the report fires only once.
        if(!sendIt)
        collectDataTimer += Time.deltaTime;

        if(sendIt==false && collectDataTimer>=30)
        {
            print("sent");
            TestValues();
            sendIt=true;
            
        }


        // This is the instantaneous rate: a 0.02 s frame gives 50, truncated to an int before
        // averaging.
        float fpsTemp= 1/Time.deltaTime;
         fps= UpdateCumulativeMovingAverageFPS((int)fpsTemp);

    }
   
    int UpdateCumulativeMovingAverageFPS(int newFPS)
    {
        qty++;
        // Cumulative mean: with an average of 60 after one frame, a second frame at 30 gives 60 +
        // (30 - 60) / 2 = 45.
        currentAvgFPS=currentAvgFPS+ (newFPS- currentAvgFPS)/qty;
        return (int)currentAvgFPS;
    }

   private void TestValues()
   {
    // The int overload of Random.Range excludes its upper bound, so the ID runs from 1000 to 4999.
    int ID= UnityEngine.Random.Range(1000,5000);
    print("id: "+ ID+"\nfps: "+
    fps+"\ngpuname: "+SystemInfo.graphicsDeviceName
    +"\nmemoryusage: "+ Profiler.GetTotalAllocatedMemoryLong()
    +"\nmaxtexturesize: "+ SystemInfo.maxTextureSize
+"\nos: "+SystemInfo.operatingSystem
+"\nproccessorcount: "+SystemInfo.processorCount
+"\nproccessortype: " + SystemInfo.processorType
+"\nmemorysize: "+SystemInfo.systemMemorySize
+ "\ngpumemorysize: "+ SystemInfo.graphicsMemorySize);

   }
}
