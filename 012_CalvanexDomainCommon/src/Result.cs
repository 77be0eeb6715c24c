using System;

namespace Calvanex.Domain.Common
{
	/// <summary>
	/// A result of an operation that may succeed or not.
	/// </summary>
	public class Result
	{
		/// <summary>
		/// Gets a value indicating whether the operation has been completed successfully.
		/// </summary>
		public bool IsSuccess { get; }

		/// <summary>
		/// Gets a value indicating whether the operation has failed.
		/// </summary>
		public bool IsFailure => !IsSuccess;

		/// <summary>
		/// Gets an error message. Empty string if IsSuccess is true.
		/// </summary>
		public string Error { get; }

		private Result(bool isSuccess, string error)
		{
			IsSuccess = isSuccess;
			Error = error ?? string.Empty;
		}

		public static Result Success() => new Result(true, string.Empty);

		public static Result Failure(string error)
		{
			if (string.IsNullOrEmpty(error))
			{
				throw new ArgumentException("Error message must be noo-empty.", nameof(error));
			}

			return new Result(false, error);
		}
	}

	/// <summary>
	/// A result of an operation that may succeed or not, containing value if succeeds.
	/// </summary>
	public class Result<T>
	{
		private readonly T _value;

		/// <summary>
		/// Gets a value indicating whether the operation has been completed successfully.
		/// </summary>
		public bool IsSuccess { get; }

		/// <summary>
		/// Gets a value indicating whether the operation has failed. 
		/// </summary>
		public bool IsFailure => !IsSuccess;

		/// <summary>
		/// Gets an error message. Empty string if IsSuccess is true.
		/// </summary>
		public string Error { get; }

		/// <summary>
		/// Gets a value of the resuslt if the operation has been completed successfully.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// If operation has been failed.
		/// </exception>
		public T Value
		{
			get
			{
				if (IsFailure)
				{
					throw new InvalidOperationException("Cannot access Value for a failed result.");
				}

				return _value;
			}
		}

		private Result(bool isSuccess, T value, string error)
		{
			IsSuccess = isSuccess;
			_value = value;
			Error = error ?? string.Empty;
		}

		public static Result<T> Success(T value) => new Result<T>(true, value, string.Empty);

		public static Result<T> Failure(string error)
		{
			if (string.IsNullOrEmpty(error))
			{
				throw new ArgumentException("Error message must be noo-empty.", nameof(error));
			}

			return new Result<T>(false, default, error);
		}
	}
}
