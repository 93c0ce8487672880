using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace JOB
{
	/// <summary>
	/// 테이블 연출 작업(job) 관리자. 작업은 코루틴(IEnumerator)이나 재생 중인 Animation 이고, 이 오브젝트가
	/// 대신 돌리며 목록에 기억해 두었다가 한꺼번에 멈출 수 있다(ReleaseAllJob). runningJob 은 테이블 메시지를
	/// 하나씩 처리하기 위한 잠금으로, 잡은 쪽이 직접 켜고 끈다.
	///
	/// 씬에 딸린 오브젝트라 씬이 바뀌면 작업과 잠금이 같이 사라진다. 다음 씬에서 처음 부를 때 새로 만든다.
	/// </summary>
	public class Manager : MonoBehaviour
	{
		class Job
		{
			public IEnumerator routine;
			public Coroutine coroutine;
			public bool done;
		}

		private static Manager instance;

		public static Manager Instance
		{
			get
			{
				// 파괴된 오브젝트는 Unity 규칙상 null 과 같으므로 새로 만든다.
				if (instance == null)
				{
					instance = FindObjectOfType(typeof(Manager)) as Manager;
					if (instance == null)
					{
						GameObject go = new GameObject(typeof(Manager).FullName);
						instance = go.AddComponent<Manager>();
					}
				}
				return instance;
			}
		}

		/// <summary>
		/// 테이블 메시지 처리 잠금. 켠 쪽이 처리를 마치면 꺼야 다음 메시지가 처리된다.
		/// </summary>
		public bool runningJob = false;

		private List<Job> jobs = new List<Job>();
		// 같은 시간의 WaitForSeconds 는 하나를 만들어 같이 쓴다.
		private Dictionary<float, UnityEngine.WaitForSeconds> waits = new Dictionary<float, UnityEngine.WaitForSeconds>();

		void OnDestroy()
		{
			if (instance == this)
				instance = null;
		}

		/// <summary>
		/// 작업을 시작하고 그 코루틴을 돌려준다(StopJob 에 쓴다). null 이면 시작하지 않고 null.
		/// 작업 안에서 난 예외는 로그만 남기고 그 작업만 끝낸다.
		/// </summary>
		public Coroutine StartJob(IEnumerator routine)
		{
			if (routine == null)
				return null;

			Job job = new Job();
			job.routine = routine;
			jobs.Add(job);
			job.coroutine = StartCoroutine(Run(job));
			return job.coroutine;
		}

		/// <summary>
		/// 애니메이션이 재생을 마칠 때까지 기다리는 작업.
		/// </summary>
		public Coroutine StartJob(Animation ani)
		{
			if (ani == null)
				return null;

			return StartJob(WaitAnimation(ani));
		}

		/// <summary>
		/// 작업을 멈추고 참조를 비운다. 이미 끝났거나 null 이면 참조만 비운다.
		/// </summary>
		public void StopJob(ref Coroutine coroutine)
		{
			if (coroutine == null)
				return;

			for (int i = jobs.Count - 1; i >= 0; i--)
			{
				if (jobs[i].coroutine == coroutine)
				{
					if (!jobs[i].done)
						StopCoroutine(coroutine);
					jobs.RemoveAt(i);
				}
			}
			coroutine = null;
		}

		/// <summary>
		/// 시작한 작업을 모두 멈춘다. runningJob 잠금은 건드리지 않는다.
		/// </summary>
		public void ReleaseAllJob()
		{
			for (int i = 0; i < jobs.Count; i++)
			{
				if (!jobs[i].done && jobs[i].coroutine != null)
					StopCoroutine(jobs[i].coroutine);
			}
			jobs.Clear();
		}

		/// <summary>
		/// 끝난 작업을 목록에서 비운다.
		/// </summary>
		public void Flush()
		{
			jobs.RemoveAll(job => job.done);
		}

		public UnityEngine.WaitForSeconds WaitForSeconds(float seconds)
		{
			UnityEngine.WaitForSeconds wait;
			if (!waits.TryGetValue(seconds, out wait))
			{
				wait = new UnityEngine.WaitForSeconds(seconds);
				waits[seconds] = wait;
			}
			return wait;
		}

		/// <summary>
		/// 작업을 한 단계씩 대신 진행한다. 작업이 돌려주는 대기(WaitForSeconds, 코루틴 등)는 그대로 넘긴다.
		/// </summary>
		IEnumerator Run(Job job)
		{
			while (true)
			{
				bool moved;
				try
				{
					moved = job.routine.MoveNext();
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogException(e);
					moved = false;
				}

				if (!moved)
					break;

				yield return job.routine.Current;
			}
			job.done = true;
		}

		IEnumerator WaitAnimation(Animation ani)
		{
			while (ani != null && ani.isPlaying)
				yield return null;
		}
	}
}
