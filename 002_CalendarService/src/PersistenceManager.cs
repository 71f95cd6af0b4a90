/*
 * Gives the service one shared entry point to the database through NHibernate. SetDatabaseFile
 * must run first, because it sets the connector that every instance method uses to open sessions.
 * Each method opens its own session and closes it before returning, so results come back already
 * listed; writes commit a transaction per call or per item. The static Build methods produce
 * criteria that callers combine and pass to Retrieve or RetrieveAllMultipleSort, while the
 * native-SQL methods map named result columns onto plain types by property name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalendarService.DataAccessLayer;
using CalendarService.DTO;
using log4net;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.Transform;
using NHibernate.Type;
using CalendarService.Internal;

namespace CalendarService {
  public class PersistenceManager {
    /// <summary>
    /// Shared through the single instance; null until SetDatabaseFile assigns it, so an instance
    /// method called earlier throws a NullReferenceException.
    /// </summary>
    internal DataBaseConnector dbConnector;
    private static readonly ILog log = LogManager.GetLogger("PersistenceManager");

    private PersistenceManager() {
    }

    /// <summary>
    /// Replaces the connector on every call, then points it at the file; the connector has to be
    /// assigned before its SetDatabaseFile can run.
    /// </summary>
    public static void SetDatabaseFile(string dbFile, string dbType) {
      PersistenceManager.getInstance().dbConnector = DataBaseConnector.getInstance(dbType);
      PersistenceManager.getInstance().dbConnector.SetDatabaseFile(dbFile);
    }

    public static bool DBExist() {
      return PersistenceManager.getInstance().dbConnector.DBExist();
    }

    public static void CreateDBIfNotExist() {
      PersistenceManager.getInstance().dbConnector.CreateDBIfNotExist();
    }

    /// <summary>
    /// Created by the static initializer, so getInstance never returns null, though its connector
    /// may still be unset.
    /// </summary>
    private static PersistenceManager instance = new PersistenceManager();

    public static PersistenceManager getInstance() {
      return instance;
    }

    /// <summary>
    /// If Delete throws, Commit is skipped and the using block disposes the transaction
    /// uncommitted.
    /// </summary>
    public void Delete<T>(T item) {
      using (var sess = dbConnector.OpenSession()) {
        using (sess.BeginTransaction())
        {
          sess.Delete(item);
          sess.Transaction.Commit();
        }
      }
    }

    /// <summary>
    /// Shares one session but commits a separate transaction per item, so a failure part-way leaves
    /// earlier deletions committed and later items untried; an empty list only opens and closes a
    /// session.
    /// </summary>
    public void Delete<T>(IList<T> itemsToDelete) {
      using (var sess = dbConnector.OpenSession()) {
        foreach (T item in itemsToDelete) {
          using (sess.BeginTransaction()) {
            sess.Delete(item);
            sess.Transaction.Commit();
          }
        }
      }
    }

    /// <summary>
    /// A null or blank sortProperty adds no ordering; sortOrder true sorts ascending, false
    /// descending. The finally block releases the session even when the query throws.
    /// </summary>
    public IList<T> RetrieveAll<T>(String sortProperty = null, bool sortOrder = true) {
      IList<T> datum = null;
      ISession sess = dbConnector.OpenSession();
      try {
        ICriteria criteria = sess.CreateCriteria(typeof(T));
        if (!string.IsNullOrWhiteSpace(sortProperty)) {
          criteria.AddOrder(new Order(sortProperty, sortOrder));
        }
        datum = criteria.List<T>();
      } finally {
        sess.Close();
        sess.Dispose();
      }
      return datum;
    }

    public IList<T> RetrieveAllMultipleSort<T>(AbstractCriterion criteria, String[] sortProperty, Boolean[] sortOrder) {
      IList<T> datum = null;
      ISession sess = dbConnector.OpenSession();
      try {
        ICriteria criterion = sess.CreateCriteria(typeof(T));
        // A null criterion leaves the query unfiltered, returning every T.
        if (criteria != null) {
          criterion.Add(criteria);
        }
        // Pairs names and directions by index up to the shorter array, so three names with two
        // flags drop the third name; a blank name is skipped but still uses its flag's slot. Both
        // arrays must be non-null.
        for (int i = 0; i < Math.Min(sortProperty.Length, sortOrder.Length); i++) {
          if (!string.IsNullOrWhiteSpace(sortProperty[i])) {
            criterion.AddOrder(new Order(sortProperty[i], sortOrder[i]));
          }
        }
        datum = criterion.List<T>();
      } finally {
        sess.Close();
      }
      return datum;
    }

    public IList<T> RetrieveEquals<T>(String propertyName, Object propertyValue, String sortProperty = null, bool sortOrder = true)
    {
      using (ISession sess = dbConnector.OpenSession())
      {
        ICriteria criteria = sess.CreateCriteria(typeof(T));
        criteria.Add(Restrictions.Eq(propertyName, propertyValue));
        if (!string.IsNullOrWhiteSpace(sortProperty))
        {
          criteria.AddOrder(new Order(sortProperty, sortOrder));
        }
        // List runs the query before the using block closes the session, so the returned list is
        // already filled.
        return criteria.List<T>();
      }
    }

    public IList<T> RetrieveEquals<T>(String propertyName, long[] propertyValue, String propertyName2, Object propertyValue2, String sortProperty = null, bool sortOrder = true)
    {
      using (ISession sess = dbConnector.OpenSession())
      {
        ICriteria criteria = sess.CreateCriteria(typeof(T));
        // For ids {1, 2} and a second value of 5, returns rows whose first property is 1 or 2 plus
        // rows whose second property is 5.
        criteria.Add(Restrictions.Or(Restrictions.In(propertyName, propertyValue), Restrictions.Eq(propertyName2, propertyValue2)));
        if (!string.IsNullOrWhiteSpace(sortProperty))
        {
          criteria.AddOrder(new Order(sortProperty, sortOrder));
        }
        return criteria.List<T>();
      }
    }
    public IList<T> RetrieveEqualsIgnoreCase<T>(String propertyName, Object propertyValue) {
      using (ISession sess = dbConnector.OpenSession()) {
        ICriteria criteria = sess.CreateCriteria(typeof(T));
        // The value is used as the pattern without added wildcards, so "abc" matches "ABC" but not
        // "abcd"; the caller supplies % for partial matches.
        criteria.Add(Restrictions.InsensitiveLike(propertyName, propertyValue));
        return criteria.List<T>();
      }
    }

    /// <summary>
    /// Takes a criterion built with the static Build methods, or null for no filter, plus an
    /// optional single sort.
    /// </summary>
    public IList<T> Retrieve<T>(AbstractCriterion criteria, String sortProperty = null, bool sortOrder = true) {
      using (ISession sess = dbConnector.OpenSession()) {
        ICriteria criterion = sess.CreateCriteria(typeof(T));
        if (criteria != null) {
          criterion.Add(criteria);
        }
        if (!string.IsNullOrWhiteSpace(sortProperty)) {
          criterion.AddOrder(new Order(sortProperty, sortOrder));
        }
        return criterion.List<T>();
      }
    }

    public void Save<T>(T item) {
      using (var sess = dbConnector.OpenSession())
      {
        using (sess.BeginTransaction())
        {
          // SaveOrUpdate inserts or updates depending on whether NHibernate treats the item as
          // new.
          sess.SaveOrUpdate(item);
          sess.Transaction.Commit();
        }
      }
    }
    /// <summary>
    /// Runs raw SQL on the session's connection with no transaction and discards the affected-row
    /// count, so nothing rolls back on failure.
    /// </summary>
    public void ExecuteSQL(string sqlQuery) {
      using (var sess = dbConnector.OpenSession()) {
        var command = sess.Connection.CreateCommand();
        command.CommandText = sqlQuery;
        command.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Runs all statements in one transaction: any failure rolls back and rethrows, so none of the
    /// batch persists, and the session closes either way. An empty list commits an empty
    /// transaction.
    /// </summary>
    internal void ExecuteSQL(List<string> sqlQueryLst)
    {
      ITransaction myTx = null;
      ISession mSess = null;
      try
      {
        mSess = dbConnector.OpenSession();
        myTx = mSess.BeginTransaction();
        foreach (string sqlQuery in sqlQueryLst)
        {
          var command = mSess.Connection.CreateCommand();
          // Attaches the transaction to the command so the statement is covered by the later
          // Commit or Rollback.
          myTx.Enlist(command);
          command.CommandText = sqlQuery;
          command.ExecuteNonQuery();
        }
        myTx.Commit();
      }
      catch
      {
        if (myTx != null)
        {
          myTx.Rollback();
        }
        throw;
      }
      finally
      {
        if (mSess != null)
        {
          mSess.Close();
        }
        mSess = null;
      }
    }

    public IList<T> ExecuteQuery<T>(String sqlQuery, string parameter, object value) {
      using (var sess = dbConnector.OpenSession()) {
        var query = sess.CreateSQLQuery(sqlQuery);
        return query.List<T>();
      }
    }

    /// <summary>
    /// Filters T by every name-value pair in the dictionary, takes the largest fieldNameForMax
    /// among matches and adds one; matching values 4 and 9 give 10.
    /// </summary>
    public long GetNextSequence<T>(String fieldNameForMax, IDictionary propertyNameValues) {
      long long_output;
      using (var sess = dbConnector.OpenSession())
      {
        var criteria = sess.CreateCriteria(typeof(T));
        criteria.Add(Restrictions.AllEq(propertyNameValues));
        criteria.SetProjection(Projections.Max(fieldNameForMax));
        // The MAX result is null when no rows match, which UniqueResult<long> gives as zero.
        long_output = criteria.UniqueResult<long>();
        long_output++;
      }
      return long_output;
    }

    public IList<MonthViewSummary> ExecuteQueryMonthViewSummary(String sqlQuery) {
      using (var sess = dbConnector.OpenSession()) {
        // The transformer copies each column into the MonthViewSummary property of the same name,
        // so the SQL must alias its columns EntityType, Count and DueDateTime with these types.
        var query = sess.CreateSQLQuery(sqlQuery)
        .AddScalar("EntityType", NHibernateUtil.String)
        .AddScalar("Count", NHibernateUtil.Int32)
        .AddScalar("DueDateTime", NHibernateUtil.Int64)
        .SetResultTransformer(new AliasToBeanResultTransformer(typeof(MonthViewSummary)));
        return query.List<MonthViewSummary>();
      }
    }

    public IList<MonthViewSummary> ExecuteQueryTransactionSummary(String sqlQuery) {
      using (var sess = dbConnector.OpenSession()) {
        // Same mapping as the month view, plus a TransactionType column read as Int64.
        var query = sess.CreateSQLQuery(sqlQuery)
        .AddScalar("EntityType", NHibernateUtil.String)
        .AddScalar("Count", NHibernateUtil.Int32)
        .AddScalar("DueDateTime", NHibernateUtil.Int64)
        .AddScalar("TransactionType", NHibernateUtil.Int64)
        .SetResultTransformer(new AliasToBeanResultTransformer(typeof(MonthViewSummary)));
        return query.List<MonthViewSummary>();
      }
    }

    internal IList<RefCount> ExecuteQueryRefCount(String sqlQuery)
    {
      using (var sess = dbConnector.OpenSession())
      {
        // The SQL must return columns named Id and Count for the RefCount properties.
        var query = sess.CreateSQLQuery(sqlQuery)
        .AddScalar("Id", NHibernateUtil.Int64)
        .AddScalar("Count", NHibernateUtil.Int32)
        .SetResultTransformer(new AliasToBeanResultTransformer(typeof(RefCount)));
        return query.List<RefCount>();
      }
    }

    public IList<DeploymentInfo> getDeploymentInfo()
    {
      using (var sess = dbConnector.OpenSession())
      {
        var query = sess.CreateSQLQuery("SELECT Id, SchemaVersion, LicenseData, AdditionalInfo FROM DeploymentInfo")
        .AddScalar("Id", NHibernateUtil.Int64)
        .AddScalar("SchemaVersion", NHibernateUtil.String)
        .AddScalar("LicenseData", NHibernateUtil.String)
        .AddScalar("AdditionalInfo", NHibernateUtil.String)
        .SetResultTransformer(new AliasToBeanResultTransformer(typeof(DeploymentInfo)));
        return query.List<DeploymentInfo>();
      }
    }

    public static AbstractCriterion BuildRangeCriteria(string propertyName, Object startValue, Object endValue)
    {
      // Between is inclusive at both ends: a range of 10 to 20 keeps 10 and 20.
      return Restrictions.Between(propertyName, startValue, endValue);
    }

    public static AbstractCriterion BuildGreaterThanCriteria(String propertyName, Object propertyValue)
    {
      // Ge keeps the bound itself: a bound of 5 matches 5 and above.
      return Restrictions.Ge(propertyName, propertyValue);
    }

    public static AbstractCriterion BuildLowerThanCriteria(String propertyName, Object propertyValue)
    {
      // Le keeps the bound itself: a bound of 5 matches 5 and below.
      return Restrictions.Le(propertyName, propertyValue);
    }

    public static AbstractCriterion BuildEqCriteria(String propertyName, Object propertyValue) {
      return Restrictions.Eq(propertyName, propertyValue);
    }

    public static AbstractCriterion BuildInCriteria(String propertyName, object[] propertyValue) {
      return Restrictions.In(propertyName, propertyValue);
    }

    public static AbstractCriterion BuildInCriteria(String propertyName, long[] propertyValue) {
      return Restrictions.In(propertyName, propertyValue);
    }

    public static AbstractCriterion BuildInCriteria(String propertyName, Guid[] propertyValue) {
      return Restrictions.In(propertyName, propertyValue);
    }

    /// <summary>
    /// Or and And nest, so built criteria combine into compound filters for Retrieve.
    /// </summary>
    public static AbstractCriterion BuildOrCriteria(AbstractCriterion criteria1, AbstractCriterion criteria2) {
      return Restrictions.Or(criteria1, criteria2);
    }

    public static AbstractCriterion BuildAndCriteria(AbstractCriterion criteria1, AbstractCriterion criteria2) {
      return Restrictions.And(criteria1, criteria2);
    }

    public static AbstractCriterion BuildNotNullCriteria(String propertyName) {
      return Restrictions.IsNotNull(propertyName);
    }
  }




}
