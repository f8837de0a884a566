/*
 * Runs a timed mission that keeps up to ten mobs walking in from random spawn points and counts
 * how many die. After the mission has started, each frame spawns a mob once the random delay has
 * passed, removes gone mobs, shows the kill count and subtracts the frame time from
 * MissionTimeInSeconds. When that reaches zero, CheckIfComplete marks the mission done and reports
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public class HordeSlaughterMission : Mission {

    public Character[] ArrayOfSpawningMobs;
    public Transform[] ArrayOfSpawnPoints;
    /// <summary>
    /// This field is the countdown itself; it is lowered in place, so it holds the time left rather
    /// than the configured length.
    /// </summary>
    public float MissionTimeInSeconds = 60f;

    private List<Character> spawnedMobs = new List<Character>();
    private Vector2 spawnDelayMinMax = new Vector2(0.5f, 1.5f);
    private int kills;
    private float nextSpawning;
    private int maxSpawns = 10;

    private void Update() {
        if (!MissionManager.Instance.IsMissionStarted) return;
        if (IsComplete) return;
        SpawnMobs();
        UpdateMissionText();
    }

    public override void Initialize() {
        missionObjective = string.Empty;
    }

    public override void CheckIfComplete() {
        // MissionManager calls this on every character hit, so it returns early while time
        // remains.
        if (MissionTimeInSeconds > 0f) return;
        IsComplete = true;
        objective.SetAsDone(TypeOfMission == MissionType.SuccessMission);
        MissionManager.Instance.ReportCompleteMission(this);
    }

    private void SpawnMobs() {
        if (Time.time < nextSpawning) return;
        // Only the number of mobs alive at once is capped; there is no limit on the total spawned.
        if (spawnedMobs.Count == maxSpawns) return;

        nextSpawning = Time.time + Random.Range(spawnDelayMinMax.x, spawnDelayMinMax.y);

        int mobIndex = Random.Range(0, ArrayOfSpawningMobs.Length);
        int locationIndex = Random.Range(0, ArrayOfSpawnPoints.Length);

        Transform spawnPosition = ArrayOfSpawnPoints[locationIndex];
        Character character = Instantiate(ArrayOfSpawningMobs[mobIndex], spawnPosition.position, spawnPosition.rotation) as Character;

        AiBrain brain = character.GetComponent<AiBrain>();
        brain.ArrayOfTasks = new AiTask[1];
        AiMoveConstant moveTask = character.gameObject.AddComponent<AiMoveConstant>();

		moveTask.WalkAnimation = (WalkStyle) Random.Range(0,4);
		if (moveTask.WalkAnimation == WalkStyle.Crawl)
			moveTask.MoveSpeed = 0.75f;
		else if (moveTask.WalkAnimation == WalkStyle.Run)
			moveTask.MoveSpeed = 4.5f;
		
        brain.ArrayOfTasks[0] = moveTask;
        spawnedMobs.Add(character);
    }

    private void UpdateMissionText() {
        for (int i = spawnedMobs.Count -1; i > -1; i--) {
            // Destroyed mobs are dropped without adding a kill; only mobs still present but no
            // longer alive count.
            if (spawnedMobs[i] == null) {
                spawnedMobs.RemoveAt(i);
            }
            else if (!spawnedMobs[i].IsAlive) {
                spawnedMobs.RemoveAt(i);
                kills++;
            }
        }
        objective.UpdateText(kills + string.Empty);
        MissionTimeInSeconds -= Time.deltaTime;
        if (MissionTimeInSeconds <= 0f)
            CheckIfComplete();
        
    }
}
