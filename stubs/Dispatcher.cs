// Zamiennik (stand-in) klasy System.Windows.Threading.Dispatcher z WindowsBase, kompilowany pod Mono,
// którego WindowsBase nie ma metod Invoke(Action) i Invoke<TResult>(Func<TResult>).
using System;
using System.Threading;

namespace System.Windows.Threading
{
	/// <summary>
	/// Dyspozytor wątku: wykonuje delegaty na wątku, do którego należy
	/// </summary>
	public sealed class Dispatcher
	{
		[ThreadStatic]
		private static Dispatcher _biezacy;
		private readonly Thread _watek = Thread.CurrentThread;
		private readonly SynchronizationContext _kontekst = SynchronizationContext.Current;

		/// <summary>
		/// Dyspozytor bieżącego wątku (tworzony przy pierwszym użyciu)
		/// </summary>
		public static Dispatcher CurrentDispatcher
		{ get { return _biezacy ?? (_biezacy = new Dispatcher()); } }

		/// <summary>
		/// Wykonuje akcję synchronicznie na wątku dyspozytora
		/// </summary>
		public void Invoke(Action pAkcja)
		{ Invoke<object>(() => { pAkcja(); return null; }); }

		/// <summary>
		/// Wykonuje funkcję synchronicznie na wątku dyspozytora i zwraca jej wynik
		/// </summary>
		public TResult Invoke<TResult>(Func<TResult> pFunkcja)
		{
			if (Thread.CurrentThread == _watek || _kontekst == null)
				return pFunkcja();
			TResult wynik = default(TResult);
			Exception blad = null;
			_kontekst.Send(z => { try { wynik = pFunkcja(); } catch (Exception e) { blad = e; } }, null);
			if (blad != null)
				throw blad;
			return wynik;
		}
	}
}
