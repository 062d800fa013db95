/*
 * Maps shout-out rows between stored procedures and Shoutout objects, with each public method
 * opening its own connection through DBUtil and running a procedure through SqlHelper. The reads
 * for one item and for a page both go through FillShoutouts, which turns the first result table
 * into objects. Paging returns the total item count through an output parameter. Saving runs
 * inside a transaction and writes the generated BaseCommentID back onto the object passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DAL;
using Model;

namespace BLL
{
	public class ShoutoutBLL
	{
		/// <summary>
		/// Appends one Shoutout per row to the caller's list, so several tables can feed one list;
		/// a null or empty table adds nothing. The direct casts throw if an int, bool or DateTime
		/// column holds DBNull.
		/// </summary>
		static void FillShoutouts(DataTable dt, List<Shoutout> list)
		{
			Shoutout objShoutout = null;
			if (dt != null && dt.Rows.Count > 0)
			{
				foreach (DataRow dr in dt.Rows)
				{
					objShoutout = new Shoutout();
					objShoutout.ID = (int)dr["ShoutOutID"];
					objShoutout.BaseCommentID = (int)dr["BaseCommentID"];
					objShoutout.Description = dr["Description"].ToString();
					objShoutout.IsVisible = (bool)dr["IsVisible"];
					objShoutout.PostedByName = dr["PostedByName"].ToString();
					objShoutout.PostedDate = (DateTime)dr["PostedDate"];
					objShoutout.ShoutoutToAlias = dr["ShoutOutToUserAlias"].ToString();
					list.Add(objShoutout);
				}
			}
		}

		/// <summary>
		/// Returns the first mapped row, or null when the procedure returns no rows.
		/// </summary>
		public static Shoutout GetShoutoutByID(int shoutoutID)
		{
			List<Shoutout> list = new List<Shoutout>();
			Shoutout obj = null;

			using (SqlConnection cn = DBUtil.GetSqlConnection())
			{
				SqlParameter[] param = new SqlParameter[]
				{
					DBUtil.PrepareParameter("@shoutoutID", SqlDbType.Int, shoutoutID)
				};
				DataSet ds = SqlHelper.ExecuteDataset(cn, CommandType.StoredProcedure, "GetShoutOutById", param);
				// Only the first result table is mapped.
				if (ds != null &&
					ds.Tables[0].Rows.Count > 0)
				{
					FillShoutouts(ds.Tables[0], list);
				}
			}

			if (list.Count() > 0)
			{
				obj = list[0];
			}

			return obj;
		}

		/// <summary>
		/// Returns one page of shout-outs for the location, and itemCount receives the total the
		/// procedure reports, not the size of this page.
		/// </summary>
		public static List<Shoutout> GetShoutouts(int locationID, int pageIndex,
			int pageSize, out int itemCount)
		{
			List<Shoutout> retVal = new List<Shoutout>();

			using (SqlConnection cn = DBUtil.GetSqlConnection())
			{
				SqlParameter[] param = new SqlParameter[]
				{
					DBUtil.PrepareParameter("@LocationID", System.Data.SqlDbType.Int, locationID),
					DBUtil.PrepareParameter("@PageIndex", System.Data.SqlDbType.Int, pageIndex),
					DBUtil.PrepareParameter("@PageSize", System.Data.SqlDbType.Int, pageSize),
					DBUtil.PrepareParameter("@ItemCount", System.Data.SqlDbType.Int, ParameterDirection.Output, null)
				};
				DataSet ds = SqlHelper.ExecuteDataset(cn, System.Data.CommandType.StoredProcedure, "GetShoutOuts", param);
				// The output value exists only after the procedure has run; the index 3 must match
				// @ItemCount's place in the array, and null becomes 0.
				itemCount = (int)(param[3].Value ?? 0);
				FillShoutouts(ds.Tables[0], retVal);
			}

			return retVal;
		}

		/// <summary>
		/// Returns the same instance it was given, with BaseCommentID filled in from the
		/// procedure's output.
		/// </summary>
		public static Shoutout SaveShoutout(Shoutout obj)
		{
			using (SqlConnection cn = DBUtil.GetSqlConnection())
			{
				SqlParameter[] param = new SqlParameter[]
				{
					DBUtil.PrepareParameter("@ShoutoutID", System.Data.SqlDbType.Int, obj.ID),
					DBUtil.PrepareParameter("@Desciption", System.Data.SqlDbType.VarChar, obj.Description),
					DBUtil.PrepareParameter("@PostedByID", System.Data.SqlDbType.VarChar, 1),
					DBUtil.PrepareParameter("@PostedByName", System.Data.SqlDbType.VarChar, obj.PostedByName),
					DBUtil.PrepareParameter("@LocationID", System.Data.SqlDbType.Int, 13),
					DBUtil.PrepareParameter("@IsDisplayUserName", System.Data.SqlDbType.Bit, obj.IsDisplayUserName),
					DBUtil.PrepareParameter("@IsVisible", System.Data.SqlDbType.Bit, obj.IsVisible),
					DBUtil.PrepareParameter("@NotifyToShoutoutUser", System.Data.SqlDbType.Bit, obj.IsNotifyToShoutoutUser),
					DBUtil.PrepareParameter("@ShoutoutToUserAlias", System.Data.SqlDbType.VarChar, obj.ShoutoutToAlias),
					DBUtil.PrepareParameter("@IPAddress", System.Data.SqlDbType.VarChar, DBNull.Value),
					DBUtil.PrepareParameter("@BaseCommentID", System.Data.SqlDbType.Int,
						System.Data.ParameterDirection.Output, null)
				};

				// The call and the read of the output run in one transaction, so a failure undoes
				// the write before the exception is rethrown.
				SqlTransaction tran = cn.BeginTransaction();
				try
				{
					SqlHelper.ExecuteNonQuery(tran, System.Data.CommandType.StoredProcedure, "SaveShoutOut", param);
					// Index 10 must stay on @BaseCommentID if parameters are reordered; null
					// becomes 0.
					obj.BaseCommentID = (int)(param[10].Value ?? 0);
					tran.Commit();
				}
				catch (Exception ex)
				{
					tran.Rollback();
					throw ex;
				}
			}

			return obj;
		}

		public static void DeleteShoutout(int shoutoutID)
		{
			using (SqlConnection cn = DBUtil.GetSqlConnection())
			{
				SqlParameter[] param = new SqlParameter[]
				{
					DBUtil.PrepareParameter("@ShoutoutID", System.Data.SqlDbType.Int, shoutoutID),
				};
				SqlHelper.ExecuteNonQuery(cn, "DeleteShoutOut", param);
			}
		}
	}
}
